/*
 * Holds a single leaderboard identifier as a compile-time string constant.
 */
using System;
using UnityEngine;
using Debug = UnityEngine.Debug;
using TypeCode = System.TypeCode;

namespace Assets.game
{
    public static class GPGSIds
    {
        public const string leaderboard_score = "LEADERBOARD_ID_PLACEHOLDER";
    }
}
