/*
 * Tutorial overlay. Render shows the model's text and counter. Each Enter method shows the finger
 * label with a fixed English hint, and DisableFinger hides that label again.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.game.views.gameTutorial
{
    public class GameTutorialView : UIView<IGameTutorialModel>
    {
        [SerializeField] Text m_text;
        [SerializeField] Text m_counter;
        [SerializeField] Text m_finger;

        protected override void Render()
        {
            m_text.text = model.text.value;
            // An empty string hides the counter.
            m_counter.text = model.counter.value;
            // IsNullOrEmpty also hides the counter when its value is null.
            m_counter.gameObject.SetActive(!string.IsNullOrEmpty(model.counter.value));
        }

        public void EnterPressAndHoldState()
        {
            Finger("press and hold");
        }

        public void EnterReleaseToFlipState()
        {
            Finger("release");
        }

        public void EnterMoreCompressedState()
        {
            Finger("hold longer");
        }

        public void EnterGoldForFlipState()
        {
            Finger("gold");
        }

        public void DisableFinger()
        {
            m_finger.gameObject.SetActive(false);
        }

        /// <summary>
        /// The label text becomes "(finger: " + hint + ")", e.g. "(finger: gold)", and the label is
        /// activated even if another hint was already showing.
        /// </summary>
        void Finger(string hint)
        {
            m_finger.text = "(finger: " + hint + ")";
            m_finger.gameObject.SetActive(true);
        }
    }
}
