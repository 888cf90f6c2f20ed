/*
 * Alert dialog shown as a list view whose items are its buttons. The constructor builds the items
 * and creates the view at once, and each item, like Back, only forwards its button to the stored
 * callback.
 */
using System;
using System.Collections.Generic;
using Assets.game.views.list;
using DraneTro.Async;

namespace Assets.game.scenes.alertBox
{
    /// <summary>
    /// Reports every button to the router, which pops the scene; Back reports Cancel.
    /// </summary>
    internal class AlertBoxScene : SingleViewScene<ListView, ListModel>
    {
        private readonly Action<AlertBoxButton> m_onButton;

        public AlertBoxScene(string title, string message, string positive, string negative, Action<AlertBoxButton> onButton)
        {
            m_onButton = onButton;
            var items = new List<ListItemModel>();
            // A null positive or negative label omits that button; for example, positive "OK" with
            // negative null yields two items, Yes then Close.
            if (positive != null)
            {
                items.Add(new ListItemModel("Yes", Atom.Value(positive), () => m_onButton(AlertBoxButton.Positive)));
            }
            if (negative != null)
            {
                items.Add(new ListItemModel("No", Atom.Value(negative), () => m_onButton(AlertBoxButton.Negative)));
            }
            // Close is added in every case, so the box can always be dismissed.
            items.Add(new ListItemModel("Close", "CLOSE", () => m_onButton(AlertBoxButton.Close)));
            CreateView(ListView.PREFAB, new ListModel { title = Atom.Value(title), text = Atom.Value(message), items = items.ToArray() });
        }

        protected override void OnBack()
        {
            // Does not call base, so leaving the scene is up to the callback.
            m_onButton(AlertBoxButton.Cancel);
        }
    }
}
