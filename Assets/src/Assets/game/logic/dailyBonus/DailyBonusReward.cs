/*
 * Value-type reward record carrying only a gold amount as an integer.
 */
using UnityEngine;
using DraneTro.Async;
using System;

using Random = UnityEngine.Random;

namespace Assets.game.logic.dailyBonus
{
    public struct DailyBonusReward
    {
        public int gold;

    }
}
