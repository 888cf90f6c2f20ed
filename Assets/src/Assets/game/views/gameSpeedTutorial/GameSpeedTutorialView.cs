/*
 * Speed tutorial prompt: SetSpeed casts the index to KnifeMode and passes it as the speed argument
 * of the localized tap text.
 */
using Assets.game.model.knife;
using DraneTro.Localization;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.game.views.gameSpeedTutorial
{
    public class GameSpeedTutorialView : UIView<IGameSpeedTutorialModel>
    {
        [SerializeField] Text m_text;

        public void SetSpeed(int speedIndex)
        {
            m_text.text = "TUTORIAL_SPEED_TAP".Localize("speed", (KnifeMode)speedIndex);
        }
    }
}
