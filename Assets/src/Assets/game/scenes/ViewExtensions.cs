/*
 * Hides and destroys views, treating a null reference and an already destroyed Unity object alike.
 * HideAndDrop waits for the hide to finish before dropping; HideAndDropImmediate drops at once
 * without hiding.
 */
using Assets.game.views;
using DraneTro.Async;
using UnityEngine;

namespace Assets.game.scenes
{
    internal static class ViewExtensions
    {
        /// <summary>
        /// The inverse of UIViews.Resolve: hides the view, then resets its model and destroys it.
        /// </summary>
        public static Future HideAndDrop(this IView view)
        {
            // A missing view still yields a completed future, so callers can chain on it.
            if (IsNull(view))
                return Future.Value();
            return view.Hide().Then(() => Drop(view));
        }

        public static void HideAndDropImmediate(this IView view)
        {
            if (!IsNull(view))
                Drop(view);
        }

        static void Drop(IView view)
        {
            view.ResetModel();
            Object.Destroy(view.gameObject);
        }

        static bool IsNull(IView view)
        {
            // The cast to UnityEngine.Object uses Unity's overloaded equality, which also reports
            // a destroyed object as null.
            return view == null || (view as Object) == null;
        }
    }
}
