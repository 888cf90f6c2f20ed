/*
 * Text and counter atoms that GameTutorialView's Render reads.
 */
using DraneTro.Async;

namespace Assets.game.views.gameTutorial
{
    public interface IGameTutorialModel
    {
        IAtom<string> text { get; }
        IAtom<string> counter { get; }
    }
}
