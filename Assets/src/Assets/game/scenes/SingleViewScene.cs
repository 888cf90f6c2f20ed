/*
 * Scene base that owns exactly one view of a given model type: a subclass calls CreateView,
 * usually from its constructor, and the base then hides the view on pause, shows it on resume and
 * drops it with the scene.
 */
using Assets.game.views;
using UnityEngine;

namespace Assets.game.scenes
{
    internal abstract class SingleViewScene<TView, TModel> : AppSceneBase
        where TView : Component, IView<TModel>
    {
        private TView m_view;

        protected TView view => m_view;

        protected void CreateView(string path, TModel model)
        {
            // UIViews returns the view hidden, so it is shown here right after creation.
            m_view = UIViews.Resolve<TView, TModel>(path, model);
            m_view.Show();
        }

        protected override void OnPause()
        {
            base.OnPause();
            // The Unity object check skips the call when no view exists or it has been destroyed.
            if (m_view)
                m_view.Hide();
        }

        protected override void OnResume()
        {
            base.OnResume();
            if (m_view)
                m_view.Show();
        }

        protected override void OnDrop()
        {
            base.OnDrop();
            // Unlike pause and resume this does not check for a view, so CreateView must have run
            // before the scene is dropped.
            m_view.HideAndDrop();
        }
    }
}
