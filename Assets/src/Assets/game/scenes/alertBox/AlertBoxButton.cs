/*
 * Which choice closed an alert box.
 */
namespace Assets.game.scenes.alertBox
{
    enum AlertBoxButton
    {
        Positive,
        Negative,
        Close,
        Cancel
    }
}
