/*
 * Stages of one throw gesture, stepped by InputModuleBase.Update.
 */
namespace Assets.game.scenes.game
{
    public enum InputModuleState
    {
        None,
        WaitingForTouch,
        Accelerating,
        Throw
    }
}
