/*
 * Provides view lists that take their objects from GameObjectPool. Each added model gets a pooled
 * copy of the prefab chosen for it, and each removed view is hidden first, then recycled once its
 * hide future resolves. The two list classes differ only in how ViewListBase matches an old model
 * to a new one: struct models match by value equality, keyed models by a non-null key.
 */
using UnityEngine;
using System;
using DraneTro.Unity.Pools;
using DraneTro.Async;

namespace Assets.game.views
{
    public static class PooledViewListUtils
    {
        public static TView Instantiate<TView, TViewModel>(TViewModel model, Func<TViewModel, TView> prefabSelector, Transform parent, bool worldPositionStays)
            where TView: IView<TViewModel>
        {
            var prefab = prefabSelector(model);
            var go = GameObjectPool.Instantiate(prefab.gameObject, parent, worldPositionStays);
            var view = go.GetComponent<TView>();
            // Resets the anchored position to zero before Show, so the view starts at its parent's
            // anchor whatever position the prefab or the pooled object held.
            view.rectTransform.anchoredPosition = Vector2.zero;
            view.Show();
            return view;
        }

        public static void Destroy(IView view)
        {
            // Recycling is chained after Hide, so a hide animation can play out before the object
            // goes back to the pool.
            view.Hide().Then(() => GameObjectPool.Recycle(view.gameObject, false));
        }        
    }

    public class PooledStructViewList<TView, TViewModel>: ViewListBase<TView, TViewModel>
        where TView: IView<TViewModel>
        where TViewModel: struct
    {
        readonly Func<TViewModel, TView> m_prefabSelector;
        readonly Transform m_parent;
        readonly bool m_worldPositionStays;

        public PooledStructViewList(Func<TViewModel, TView> prefabSelector, Transform parent, bool worldPositionStays)
        {
            m_prefabSelector = prefabSelector;
            m_parent = parent;
            m_worldPositionStays = worldPositionStays;
        }

        /// <summary>
        /// Structs compare with Equals, so a change in any field makes ViewListBase remove the old
        /// view and create a new one instead of reusing it.
        /// </summary>
        protected override bool AreModelsEquals(ref TViewModel a, ref TViewModel b)
        {
            return a.Equals(b);
        }

        protected override TView OnAdded(TViewModel model)
        {
            return PooledViewListUtils.Instantiate(model, m_prefabSelector, m_parent, m_worldPositionStays);
        }

        protected override void OnRemoved(TView view)
        {
            PooledViewListUtils.Destroy(view);
        }        
    }

    public class PooledKeyedViewList<TView, TViewModel>: ViewListBase<TView, TViewModel>
        where TView: IView<TViewModel>
        where TViewModel: IHasKey
    {
        readonly Func<TViewModel, TView> m_prefabSelector;
        readonly Transform m_parent;
        readonly bool m_worldPositionStays;

        public PooledKeyedViewList(Func<TViewModel, TView> prefabSelector, Transform parent, bool worldPositionStays)
        {
            m_prefabSelector = prefabSelector;
            m_parent = parent;
            m_worldPositionStays = worldPositionStays;
        }

        protected override bool AreModelsEquals(ref TViewModel a, ref TViewModel b)
        {
            // A null key on either side never matches, so a model without a key gets a fresh view
            // on every render and its previous view is removed.
            if (a.key == null || b.key == null) {
                return false;
            }

            return a.key == b.key;
        }

        protected override TView OnAdded(TViewModel model)
        {
            return PooledViewListUtils.Instantiate(model, m_prefabSelector, m_parent, m_worldPositionStays);
        }

        protected override void OnRemoved(TView view)
        {
            PooledViewListUtils.Destroy(view);
        }        
    }
}
