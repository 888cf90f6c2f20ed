/*
 * Four states a knife can be in: Freeze, Flying, Falling, Free.
 */
using System;
using Assets.game.scenes.game;
using DraneTro.Async;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

namespace Assets.game.views.game
{
    public enum KnifeState { Freeze, Flying, Falling, Free }
}
