/*
 * Defines the alert button choices and the scene contract, where a scene receives its App through
 * SetApp and supports Back.
 */
using Assets.game.model.shared;
using Assets.game.model.shared.award;
using DraneTro.Async;
using DraneTro.Unity;

namespace Assets.game.scenes
{
    enum AlertButton
    {
        Cancel,
        Positive,
        Negative,
    }

    interface IAppScene : IScene, IDroppable
    {
        void SetApp(App app);
        void Back();
    }
}
