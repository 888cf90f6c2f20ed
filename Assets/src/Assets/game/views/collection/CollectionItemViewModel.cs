/*
 * Item model holding a key, a label atom and a click action that OnClick runs.
 */
using System;
using DraneTro.Async;

namespace Assets.game.views.collection
{
    public class CollectionItemViewModel : ICollectionItemViewModel
    {
        public string key { get; set; }
        public IAtom<string> label { get; set; }
        public Action onClick { get; set; }

        /// <summary>
        /// Uses TryInvoke on onClick.
        /// </summary>
        public void OnClick()
        {
            onClick.TryInvoke();
        }
    }
}
