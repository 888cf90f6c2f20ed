/*
 * Holds the base for views bound to one model and the list that keeps a set of such views in step
 * with an array of models. UIView takes its model through SetModel, wraps Render in an Atom,
 * updates it while enabled, and deactivates it when disabled or reset; subclasses hook Activate,
 * Deactivate and Render. ViewListBase reuses views whose models match by AreModelsEquals, creates
 * views for new models and removes the rest. It does this either at once or one model per Timer
 * step, using a version counter to abandon stale delayed renders.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System;
using DraneTro.Async;

namespace Assets.game.views
{
    public abstract class UIView<TModel>: UIBehaviour, IView<TModel>
    {
        /// <summary>
        /// Applied on every enable; a zero vector means the position is left as it is.
        /// </summary>
        [SerializeField]
        Vector2 m_position;

        /// <summary>
        /// Tracked apart from m_model so that a value-type or default model still counts as set.
        /// </summary>
        bool m_hasModel;
        TModel m_model;
        Atom m_render;
        Binding m_binding;
        RectTransform m_rect;

        public TModel model => m_model;
        public Binding bind {
            get {
                return m_binding ?? (m_binding = new Binding());
            }
       }

        public RectTransform rectTransform {
            get {
                return m_rect ?? (m_rect = GetComponent<RectTransform>());
            }
        }

        public void SetModel(TModel model)
        {
            if (model == null) {
                throw new ArgumentNullException("model");
            }

            // A view takes one model until ResetModel; setting a second model throws instead of
            // replacing the first.
            if (m_hasModel) {
                throw new Exception(string.Format("Trying to set model {0} to already used view {1}", model.GetType().Name, GetType().Name));
            }

            m_hasModel = true;
            m_model = model;
            m_render = Atom.Action(Render);

            // Activate runs before the first render, so subclasses can prepare state that Render
            // reads, as CollectionPageView does with its panel list.
            Activate();

            // Renders now only if the object is active; otherwise the first render happens in
            // OnEnable.
            if (isActiveAndEnabled && gameObject.activeSelf) {
                m_render.Update(false);
            }
        }

        public void ResetModel()
        {
            if (!m_hasModel) {
                return;
            }

            // Deactivate runs while the model is still set, so subclasses can still read it during
            // cleanup.
            Deactivate();

            m_hasModel = false;
            m_render.Deactivate();
            m_model = default(TModel);
            m_render = null;

            if (m_binding != null) {
                m_binding.Dispose();
            }
        }

        public void ForceRender()
        {
            // m_render exists only between SetModel and ResetModel, so without a model this does
            // nothing.
            if (m_render != null) {
                m_render.ForceUpdate();
            }
        }

        public virtual Future Show()
        {
            // Returns a future so that callers can wait on plain and animated views in the same
            // way.
            return Future.Sync(() => gameObject.SetActive(true));
        }

        public virtual Future Hide()
        {            
            return Future.Sync(() => gameObject.SetActive(false));
        }

        protected override void OnEnable()
        {
            base.OnEnable();


            // m_render is null until SetModel, so enabling a view that has no model renders
            // nothing.
            if (m_render != null) {
                m_render.Update(false);
            }

            if (m_position != Vector2.zero) {
                rectTransform.anchoredPosition = m_position;
            }
        }

        protected override void OnDisable()
        {
            base.OnDisable(); 

            // The render atom is deactivated while the view is disabled, and OnEnable updates it
            // again.
            if (m_render != null) {
                m_render.Deactivate();
            }
        }

        protected virtual void Render()
        {
        }

        protected virtual void Activate()
        {            
        }

        protected virtual void Deactivate()
        {            
        }

        #region IView implementation

        GameObject IView.gameObject { get { return gameObject; } }

        #endregion
    }

    /// <summary>
    /// Keeps m_items in the order of the last rendered models. m_next is a scratch list built
    /// during a render and swapped in at the end, so both lists are reused across renders.
    /// </summary>
    public abstract class ViewListBase<TView, TViewModel>: System.Collections.Generic.IEnumerable<TView>
        where TView: IView<TViewModel>
    {
        class Item
        {
            public TView view;
            public TViewModel model;
        }

        /// <summary>
        /// Incremented by each Render, RenderDelayed and RemoveAll; a delayed render captures the
        /// value and stops once it changes.
        /// </summary>
        int m_version;

        protected abstract bool AreModelsEquals(ref TViewModel a, ref TViewModel b);

        protected abstract TView OnAdded(TViewModel model);
        protected abstract void OnRemoved(TView view);

        System.Collections.Generic.List<Item> m_items = new System.Collections.Generic.List<Item>();
        System.Collections.Generic.List<Item> m_next = new System.Collections.Generic.List<Item>();

        public int Count => m_items.Count;

        public void Render(TViewModel[] models, System.Action<TView, TViewModel> postRender = null)
        {
            if (models == null) {
                throw new System.ArgumentNullException("models");
            }

            NextVersion();
            PrepareRender();

            for(var i = 0; i < models.Length; i++) {
                var model = models[i];
                // A matched item is taken out of m_items, so two equal models cannot claim the
                // same view. For example, with old keys [A,B] and new keys [B,C], B moves to
                // m_next and is reused, C gets a new view, and A is left for RemoveAll.
                var item = m_items.Find(o => AreModelsEquals(ref o.model, ref model));

                if (item == null) {
                    var view = OnAdded(model);
                    view.SetModel(model);
                    item = new Item() {
                        model = model,
                        view = view
                    };
                }
                else {
                    m_items.Remove(item);
                    ChangeModel(item, model);
                }

                m_next.Add(item);

                if (postRender != null) {
                    // postRender receives the new model, in model order, which lets callers lay
                    // views out in sequence.
                    postRender(item.view, item.model);
                }
            }

            // Whatever is left in m_items matched no new model and is removed. The lists then
            // swap, so m_items holds the new order and m_next holds the emptied old list.
            RemoveAll();           

            var t = m_items;
            m_items = m_next;
            m_next = t;
        }

        public void RenderDelayed(
            TViewModel[] models,
            System.Action<TView> render = null,
            System.Action callback = null
        ) {           
            if (models == null) {
                throw new System.ArgumentNullException("models");
            }

            // Captures this render's version so that each scheduled step can tell whether a newer
            // call has superseded it.
            var v = NextVersion();

            PrepareRender();

            var index = 0;

            System.Action action = null;
            action = () => {
                // A newer Render, RenderDelayed or RemoveAll has raised the version, so this chain
                // stops without touching the lists again.
                if (v != m_version) {
                    return;
                }

                if (index < models.Length) {
                    var model = models[index++];
                    var item = m_items.Find(o => AreModelsEquals(ref o.model, ref model));

                    if (item == null) {
                        var view = OnAdded(model);
                        view.SetModel(model);
                        item = new Item() {
                            model = model,
                            view = view
                        };
                    }
                    else {
                        m_items.Remove(item);
                        ChangeModel(item, model);
                    }

                    if (render != null) {
                        render(item.view);
                    }

                    m_next.Add(item);

                    // Schedules the next model through Timer.Run, so views are created or reused
                    // one per step instead of all at once.
                    Timer.Run(action);
                }
                else {
                    // After the last model, finishes the same way as Render: unmatched views are
                    // removed, the lists swap, and the callback runs.
                    RemoveAll();                    

                    var t = m_items;
                    m_items = m_next;
                    m_next = t;   

                    if (callback != null) {
                        callback();
                    }
                }
            };

            Timer.Run(action);
        }

        public void RemoveAll()
        { 
            // Raising the version here also stops any delayed render in progress.
            NextVersion();
            RemoveAllAndClear(m_items);
        }

        void PrepareRender()
        {
            // Removes the views of items left in m_next by an abandoned delayed render before the
            // new pass fills the list again.
            RemoveAllAndClear(m_next);
        }

        void RemoveAllAndClear(System.Collections.Generic.List<Item> list)
        {
            if (list.Count == 0) {
                return;
            }

            foreach(var item in list) {
                // The model is reset before OnRemoved, so the view can take a new model
                // afterwards, for example when a pool reuses it.
                item.view.ResetModel();
                OnRemoved(item.view);
            }

            list.Clear();
        }

        int NextVersion()
        {
            return ++m_version;
        }

        void ChangeModel(Item item, TViewModel model)
        {
            // Only the stored model changes; the view keeps the model it received in SetModel.
            item.model = model;
        }

        #region IEnumerable implementation

        public System.Collections.Generic.IEnumerator<TView> GetEnumerator()
        {
            foreach(var item in m_items) {
                yield return item.view;
            }
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        #endregion

        /// <summary>
        /// Indexes the list in the order of the last completed render.
        /// </summary>
        public TView GetViewAt(int index)
        {
            if (index < 0 || index >= m_items.Count) {
                throw new System.ArgumentOutOfRangeException("index");
            }

            return m_items[index].view;
        }
    }
}
