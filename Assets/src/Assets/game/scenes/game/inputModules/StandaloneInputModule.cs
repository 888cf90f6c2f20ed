/*
 * Charges the throw on desktop. Each call adds the frame time times the settings' charge rate for
 * the current m_mode to the share of full force already held.
 */
using UnityEngine;

namespace Assets.game.scenes.game.inputModules
{
    public class StandaloneInputModule : InputModuleBase
    {
        private readonly StandaloneInputModuleSettings m_settings;

        public StandaloneInputModule(float minForce, float maxForce, StandaloneInputModuleSettings settings)
            : base(minForce, maxForce)
        {
            m_settings = settings;
        }

        protected override void Begin()
        {
        }

        protected override float Charge(float force01)
        {
            // At 60 frames per second with a rate of 0.6, each call adds about 0.01, so a share of
            // 1 takes about 1.67 seconds.
            return force01 + Time.deltaTime * m_settings.GetChargeRate(m_mode);
        }
    }
}
