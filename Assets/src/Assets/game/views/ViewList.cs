/*
 * Provides view lists whose views are created and disposed by delegates the caller supplies
 * instead of a pool; the constructor checks that both are given. StructViewList matches old and
 * new models by struct Equals. KeyedViewList matches them by key, and a null key on either side
 * never matches.
 */
using System;

namespace Assets.game.views
{
    public class StructViewList<TView, TViewModel>: ViewListBase<TView, TViewModel>
        where TView: IView<TViewModel>
        where TViewModel: struct
    {
        public delegate TView ItemAdded(TViewModel model);
        public delegate void ItemRemoved(TView view);

        readonly ItemAdded m_onAdded;
        readonly ItemRemoved m_onRemoved;

        public StructViewList(ItemAdded onAdded, ItemRemoved onRemoved)
        {
            if (onAdded == null) {
                throw new ArgumentNullException("onAdded");
            }

            if (onRemoved == null) {
                throw new ArgumentNullException("onRemoved");
            }

            m_onAdded = onAdded;
            m_onRemoved = onRemoved;
        }

        protected override bool AreModelsEquals(ref TViewModel a, ref TViewModel b)
        {
            // Any difference in a struct field counts as a new model, so the old view goes to
            // m_onRemoved and a new one comes from m_onAdded.
            return a.Equals(b);
        }

        protected override TView OnAdded(TViewModel model)
        {
            return m_onAdded(model);
        }

        protected override void OnRemoved(TView view)
        {
            m_onRemoved(view);
        }        
    }

    public class KeyedViewList<TView, TViewModel>: ViewListBase<TView, TViewModel>
        where TView: IView<TViewModel>
        where TViewModel: IHasKey
    {
        public delegate TView ItemAdded(TViewModel model);
        public delegate void ItemRemoved(TView view);

        readonly ItemAdded m_onAdded;
        readonly ItemRemoved m_onRemoved;

        public KeyedViewList(ItemAdded onAdded, ItemRemoved onRemoved)
        {
            if (onAdded == null) {
                throw new ArgumentNullException("onAdded");
            }

            if (onRemoved == null) {
                throw new ArgumentNullException("onRemoved");
            }

            m_onAdded = onAdded;
            m_onRemoved = onRemoved;
        }

        protected override bool AreModelsEquals(ref TViewModel a, ref TViewModel b)
        {
            // A model with a null key never matches an existing item, so each render asks
            // m_onAdded for a new view and removes the old one.
            if (a.key == null || b.key == null) {
                return false;
            }

            return a.key == b.key;
        }

        protected override TView OnAdded(TViewModel model)
        {
            return m_onAdded(model);
        }

        protected override void OnRemoved(TView view)
        {
            m_onRemoved(view);
        }        
    }
}
