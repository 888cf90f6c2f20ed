/*
 * Drives the game background. Render turns the shadow and ground on or off from the model atoms.
 * The knife parent, trail and trail angle limits are exposed to other code. The status text shows
 * flying, landed, perfect or missed, or is cleared.
 */
using DraneTro.Localization;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.game.views.background
{
    public class BackgroundView : UIView<IBackgroundModel>
    {
        public RectTransform m_knifeMask;
        [SerializeField] RectTransform m_knifeParent;
        [SerializeField] GameObject m_trail;
        [SerializeField] float m_trailMinAngle;
        [SerializeField] float m_trailMaxAngle;
        [SerializeField] GameObject m_shadow;
        [SerializeField] GameObject m_ground;
        [SerializeField] Text m_status;

        public RectTransform knifeParent => m_knifeParent;
        /// <summary>
        /// Settable by other code. Nothing in this view writes it.
        /// </summary>
        public RectTransform knifeRect { get; set; }
        public GameObject trail => m_trail;
        public float trailMinAngle => m_trailMinAngle;
        public float trailMaxAngle => m_trailMaxAngle;

        /// <summary>
        /// Only the two visibility atoms are applied; the status text is set by the event methods
        /// below.
        /// </summary>
        protected override void Render()
        {
            m_shadow.SetActive(model.isShadowVisible.value);
            m_ground.SetActive(model.isGroundVisible.value);
        }

        public void OnKnifeFlying()
        {
            m_status.text = "GAME_STATUS_FLYING".Localize();
        }

        public void OnKnifeFree(Vector2 point)
        {
        }

        public void OnKnifeFreeze(Vector2 point)
        {
        }

        public void ClearStatus()
        {
            m_status.text = "";
        }

        /// <summary>
        /// A failed landing shows missed whatever perfect is. Success with perfect shows
        /// GAME_STATUS_PERFECT, and success without it shows GAME_STATUS_LANDED.
        /// </summary>
        public void OnGrounded(bool success, bool perfect)
        {
            m_status.text = (success ? (perfect ? "GAME_STATUS_PERFECT" : "GAME_STATUS_LANDED") : "GAME_STATUS_MISSED").Localize();
        }
    }
}
