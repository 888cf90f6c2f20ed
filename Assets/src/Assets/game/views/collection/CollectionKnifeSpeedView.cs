/*
 * Shows an integer model by picking the image named after its decimal text; for example, 3 selects
 * "3" from the image set.
 */
using UnityEngine;
using Assets.game.views;

namespace Assets.game.views.collection
{
    public sealed class CollectionKnifeSpeedView: UIView<int>
    {
        public UnityEngine.UI.ImageSet m_imageSet;

        public Vector2 size => rectTransform.sizeDelta;

        protected override void Render()
        {
            m_imageSet.SetImage(model.ToString());
        }
    }
}
