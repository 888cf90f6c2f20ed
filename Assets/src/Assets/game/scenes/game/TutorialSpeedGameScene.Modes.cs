using System.Linq;
using Assets.game.model.knife;

namespace Assets.game.scenes.game
{
    internal partial class TutorialSpeedGameScene
    {
        /// <summary>
        /// The knife's modes other than the one the round starts in, in KnifeUtils.AllKnifeModes order.
        /// </summary>
        private KnifeMode[] GetTutorialModes()
        {
            var modes = m_game.knifeDef.modes;
            return KnifeUtils.AllKnifeModes.Where(m => modes.Contains(m) && m != m_game.knifeMode).ToArray();
        }
    }
}
