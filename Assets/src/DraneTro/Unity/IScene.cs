/*
 * Pause and resume hooks; Router uses them on the scene below a full-screen push.
 */
namespace DraneTro.Unity
{
    public interface IScene
    {
        void Pause();
        void Resume();
    }
}
