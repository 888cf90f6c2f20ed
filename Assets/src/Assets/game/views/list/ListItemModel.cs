using System;
using DraneTro.Async;
using DraneTro.Localization;

namespace Assets.game.views.list
{
    /// <summary>
    /// One button of a list screen; the key names the button, so it must be unique on the screen.
    /// </summary>
    public class ListItemModel
    {
        public string key { get; private set; }
        public IAtom<string> label { get; private set; }
        public IAtom<bool> enabled { get; private set; }
        public Action onClick { get; private set; }

        public ListItemModel(string key, IAtom<string> label, Action onClick, IAtom<bool> enabled = null)
        {
            this.key = key;
            this.label = label;
            this.onClick = onClick;
            this.enabled = enabled ?? Atom.Value(true);
        }

        public ListItemModel(string key, string labelKey, Action onClick, IAtom<bool> enabled = null)
            : this(key, Atom.Value(labelKey.Localize()), onClick, enabled)
        {
        }
    }
}
