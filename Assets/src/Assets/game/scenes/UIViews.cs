/*
 * Creates UI views from Resources prefabs under a shared root transform that the app sets through
 * root. Resolve loads the prefab, instantiates it under the given parent or else root, renames the
 * copy to the prefab's name, deactivates it, finds the view component and hands it the model.
 */
using Assets.game.views;
using UnityEngine;

namespace Assets.game.scenes
{
    internal static class UIViews
    {
        public static Transform root { get; set; }

        /// <summary>
        /// The view comes back hidden, with its model set; callers show it themselves.
        /// </summary>
        public static TView Resolve<TView, TModel>(string prefab, TModel model, Transform parent = null)
            where TView : Component, IView<TModel>
        {
            var original = Resources.Load<GameObject>(prefab);
            // A wrong path fails here with the path in the message rather than later inside
            // Instantiate.
            if (original == null)
                throw new System.ArgumentException("No view prefab at " + prefab);
            var go = Object.Instantiate(original, parent != null ? parent : root);
            // Drops the "(Clone)" suffix Unity adds, so the object carries the prefab's name.
            go.name = original.name;
            go.SetActive(false);
            var view = go.GetComponent<TView>();
            view.SetModel(model);
            return view;
        }
    }
}
