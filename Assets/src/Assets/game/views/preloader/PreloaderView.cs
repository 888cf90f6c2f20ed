/*
 * Shows the progress integer with a percent sign, e.g. 42 renders as "42%".
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.game.views.preloader
{
    public class PreloaderView : UIView<IPreloaderViewModel>
    {
        [SerializeField] Text m_progress;

        protected override void Render()
        {
            m_progress.text = model.progress.value + "%";
        }
    }
}
