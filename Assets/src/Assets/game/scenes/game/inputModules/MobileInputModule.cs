using UnityEngine;

namespace Assets.game.scenes.game.inputModules
{
    public class MobileInputModule : InputModuleBase
    {
        private readonly float m_referenceHeight;
        private readonly float m_heightMultiplier;
        private float m_startY;

        public MobileInputModule(float referenceHeight, float heightMultiplier, float minForce, float maxForce)
            : base(minForce, maxForce)
        {
            m_referenceHeight = referenceHeight;
            m_heightMultiplier = heightMultiplier;
        }

        protected override void Begin()
        {
            m_startY = Input.mousePosition.y;
        }

        /// <summary>
        /// The drag is measured in reference pixels, so the same gesture gives the same force on
        /// any screen: dragging half a 1920 reference height with a multiplier of 2 gives 1920.
        /// </summary>
        protected override float Charge(float force01)
        {
            float scale = m_referenceHeight > 0f ? m_referenceHeight / Screen.height : 1f;
            float force = Mathf.Abs(Input.mousePosition.y - m_startY) * scale * m_heightMultiplier;
            return m_maxForce > 0f ? force / m_maxForce : 0f;
        }
    }
}
