using System;
using Assets.game.model.knife;
using UnityEngine;

namespace Assets.game.scenes.game.inputModules
{
    public class StandaloneInputModuleSettings : ScriptableObject
    {
        /// <summary>
        /// The share of full force gained per second held, one per mode in KnifeUtils.AllKnifeModes order.
        /// </summary>
        public float[] chargeRates = { 0.6f, 0.8f, 1f, 1.2f };

        public float GetChargeRate(KnifeMode mode)
        {
            return chargeRates[Array.IndexOf(KnifeUtils.AllKnifeModes, mode)];
        }
    }
}
