/*
 * Holds the tutorial hint text and the flip counter as observable string atoms for the tutorial
 * view. SetText stores the localized form of a key, and SetCounter stores its string unchanged.
 */
using Assets.game.views.gameTutorial;
using DraneTro.Async;
using DraneTro.Localization;
using UnityEngine;

namespace Assets.game.scenes.game
{
    internal class GameTutorialModel : IGameTutorialModel
    {
        public GameTutorialModel()
        {
            // Both start empty, so the view has a value to show before either setter runs.
            m_text = Atom.Value(string.Empty);
            m_counter = Atom.Value(string.Empty);
        }
        
        public IAtom<string> text
        {
            get { return m_text; }
        }

        public IAtom<string> counter
        {
            get { return m_counter; }
        }

        public void SetText(string textKey)
        {
            m_text.value = Localization.Localize( textKey );
        }

        public void SetCounter(string val)
        {
            m_counter.value = val;
        }

        private readonly Atom<string> m_text;
        private readonly Atom<string> m_counter;
    }
}
