/*
 * Data for ListView: optional title and text atoms and the item models.
 */
using DraneTro.Async;

namespace Assets.game.views.list
{
    public class ListModel
    {
        public IAtom<string> title { get; set; }
        public IAtom<string> text { get; set; }
        public ListItemModel[] items { get; set; }
    }
}
