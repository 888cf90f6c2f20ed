/*
 * Grab offer panel. Render shows the title and an "amount icon" line. While the panel is active,
 * the grab button passes its world position to the model's OnGrabClick.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.game.views.storeGrab
{
    public class StoreGrabView : UIView<IStoreGrabModel>
    {
        public const string PREFAB = "UI/StoreGrab";

        public Text m_title;
        public Text m_amount;
        public Button m_grab;

        protected override void Activate()
        {
            m_grab.onClick.AddListener(OnGrab);
        }

        protected override void Deactivate()
        {
            m_grab.onClick.RemoveListener(OnGrab);
        }

        protected override void Render()
        {
            m_title.text = model.title.value;
            // Amount and icon text are joined by a space, e.g. "100" and "coin" give "100 coin".
            m_amount.text = model.currencyAmount.value + " " + model.currencyIcon.value;
        }

        void OnGrab()
        {
            model.OnGrabClick(m_grab.transform.position);
        }
    }
}
