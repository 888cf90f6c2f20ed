/*
 * Base for app scenes: it routes Back to the router and lets subclasses override whether the
 * currencies bar shows its back button, gold and tickets. SetApp saves the bar's three flags
 * before applying the overrides, and Drop first stops the loop, runs OnDrop, then restores the
 * saved flags. Pause, Resume and Drop are explicit interface members that forward to protected
 * virtual hooks, so subclasses extend behaviour through those hooks.
 */
using DraneTro.Unity;
using OEPFramework;
using UnityEngine;

namespace Assets.game.scenes
{
    internal abstract class AppSceneBase : LoopBehaviour, IAppScene
    {
        private App m_app;
        /// <summary>
        /// The currencies bar as it was before this scene set it, put back when the scene is dropped.
        /// </summary>
        private bool[] m_previousBar;

        /// <summary>
        /// Resolved once while the scene is constructed, so the router must already be registered
        /// in the Locator.
        /// </summary>
        protected IAppRouter router { get; } = Locator.Resolve<IAppRouter>();

        /// <summary>
        /// null leaves the bar as the scene below had it.
        /// </summary>
        protected virtual bool? backButtonVisible => null;
        protected virtual bool? ticketsVisible => null;
        protected virtual bool? goldVisible => null;

        /// <summary>
        /// Must run before Drop for the bar to be restored; for example, a scene returning true for
        /// backButtonVisible over a bar whose back flag is false saves false, shows the button, and
        /// Drop sets it back to false.
        /// </summary>
        public void SetApp(App app)
        {
            m_app = app;
            var bar = m_app.currenciesModel;
            // With no currencies model nothing is saved, so Drop restores nothing either.
            if (bar == null)
                return;
            // Order is back, gold, tickets, matching the indices Drop reads.
            m_previousBar = new[] { bar.backVisible.value, bar.goldVisible.value, bar.ticketsVisible.value };
            bar.backVisible.value = backButtonVisible ?? bar.backVisible.value;
            bar.goldVisible.value = goldVisible ?? bar.goldVisible.value;
            bar.ticketsVisible.value = ticketsVisible ?? bar.ticketsVisible.value;
        }

        public void Back()
        {
            OnBack();
        }

        /// <summary>
        /// Explicit implementations keep Pause and Resume off the public surface; subclasses hook
        /// OnPause and OnResume instead.
        /// </summary>
        void IScene.Pause()
        {
            OnPause();
        }

        void IScene.Resume()
        {
            OnResume();
        }

        void IDroppable.Drop()
        {
            LoopOff();
            OnDrop();
            // Restored after OnDrop, so the subclass's cleanup still sees the bar as this scene
            // set it.
            if (m_previousBar != null)
            {
                var bar = m_app.currenciesModel;
                bar.backVisible.value = m_previousBar[0];
                bar.goldVisible.value = m_previousBar[1];
                bar.ticketsVisible.value = m_previousBar[2];
            }
        }

        /// <summary>
        /// Default back asks the router to route back from this scene; an override that skips base
        /// keeps the scene open.
        /// </summary>
        protected virtual void OnBack()
        {
            router.RouteBack(this);
        }

        protected virtual void OnPause()
        {
        }

        protected virtual void OnResume()
        {
        }

        protected virtual void OnDrop()
        {
        }

        /// <summary>
        /// Does nothing before SetApp or when the app has no currencies view.
        /// </summary>
        protected void Toast(string text)
        {
            if (m_app != null && m_app.currenciesView != null)
                m_app.currenciesView.Toast(text);
        }

        /// <summary>
        /// Visual only: the amount is granted elsewhere.
        /// </summary>
        protected void SimulateCurrency(string currency, int amount, Vector3 from)
        {
            if (m_app != null && m_app.currenciesView != null)
                m_app.currenciesView.Simulate(currency, amount, from);
        }
    }
}
