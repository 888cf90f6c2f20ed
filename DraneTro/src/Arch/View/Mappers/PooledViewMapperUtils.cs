/*
 * Takes item views from a pool. A new view gets a prefab chosen from its model, goes under the
 * chosen parent at a zeroed anchored position, and is shown. Destroy recycles a view only after
 * its hide future resolves.
 */
using UnityEngine;
using DraneTro.Pools;

namespace DraneTro.Arch.View.Mappers {
    static class PooledViewMapperUtils {
        public static TView Instantiate<TView, TViewModel>(TViewModel model, System.Func<TViewModel, TView> prefabSelector, System.Func<Transform> parentSelector, bool worldPositionStays) where TView : IView<TViewModel> {
            var view = GameObjectPool.Instantiate(prefabSelector.Invoke(model).gameObject, parentSelector.Invoke(), worldPositionStays).GetComponent<TView>();

            // set position in zero
            view.rectTransform.anchoredPosition = Vector2.zero;
            view.Show();

            return view;
        }

        public static void Destroy(IView view) {
            view.Hide().Then(() => GameObjectPool.Recycle(view.gameObject));
        }
    }
}
