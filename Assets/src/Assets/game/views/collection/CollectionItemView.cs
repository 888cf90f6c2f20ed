/*
 * Connects a typed UI view to the non-generic ICollectionItemView interface. The explicit model
 * property returns the typed model, and SetModel casts an untyped model to TModel before passing
 * it on.
 */
using UnityEngine;

namespace Assets.game.views.collection
{
    public abstract class CollectionItemView<TModel> : UIView<TModel>,
                                                       ICollectionItemView
        where TModel : ICollectionItemViewModel
    {
        ICollectionItemViewModel IView<ICollectionItemViewModel>.model
        {
            get { return model; }
        }
        
        public void SetModel(ICollectionItemViewModel model)
        {
            base.SetModel((TModel)model);
        }
    }
}
