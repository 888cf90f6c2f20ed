/*
 * Empty model type; the speed tutorial view reads nothing from it.
 */
namespace Assets.game.views.gameSpeedTutorial
{
    public interface IGameSpeedTutorialModel
    {
    }
}
