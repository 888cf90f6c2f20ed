/*
 * Bridges tweens to futures. Each overload wraps the tween in a sequence, starts it on the game
 * object, and returns a future that a Completer finishes when the sequence completes or is
 * cancelled. The second overload first cancels the tween held in the caller's field and then
 * stores the new sequence there, so one field tracks one running animation.
 */
using UnityEngine;
using DraneTro.Unity;
using DraneTro.Async;
using DraneTro.Tweening;

namespace Assets.game.views
{
    public static class GameObjectExtensions
    {
        public static Future StartTweenAsFuture(this GameObject go, TweenBase tween, TweenStartMode startMode = default(TweenStartMode))
        {
            var sequence = Tween.sequence(tween);
            var completer = new Completer();

            sequence.externComplete = () => completer.Complete();
            // Cancelling also completes the future, so a caller waiting on it resumes whether or
            // not the animation finished.
            sequence.externCancel = () => completer.Complete();

            go.StartTween(sequence, startMode);

            return completer.future;
        }

        public static Future StartTweenAsFuture(this GameObject go, TweenBase tween, ref TweenBase currentTween, TweenStartMode startMode = default(TweenStartMode))
        {
            if (currentTween != null) {
                currentTween.Cancel();
            }

            var sequence = Tween.sequence(tween);

            currentTween = sequence;

            var completer = new Completer();

            sequence.externComplete = () => completer.Complete();
            sequence.externCancel = () => completer.Complete();

            go.StartTween(sequence, startMode);

            return completer.future;
        }
    }    
}
