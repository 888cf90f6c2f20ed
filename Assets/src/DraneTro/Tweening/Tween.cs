/*
 * Builds one tween that runs the given tweens one after another.
 */
namespace DraneTro.Tweening
{
    public static class Tween
    {
        public static TweenBase sequence(params TweenBase[] tweens)
        {
            return new TweenSequence(tweens);
        }
    }
}
