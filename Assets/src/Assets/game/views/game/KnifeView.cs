/*
 * Shows one knife: Render scales the rect evenly in x and y by the scale atom and writes the
 * object name, knife state and compression percent into the label.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.game.views.game
{
    public class KnifeView : UIView<IKnifeModel>
    {
        [SerializeField] Text m_label;

        public GameObject customTrail { get; set; }
        public float customTrailMinAngle { get; set; }
        public float customTrailMaxAngle { get; set; }

        protected override void Render()
        {
            var scale = model.scale.value;
            rectTransform.localScale = new Vector3(scale, scale, 1f);
            // Compression 0.456 becomes 46 and reads " 46%"; a value that rounds to 0 or below
            // adds no suffix.
            var compression = Mathf.RoundToInt(model.compression.value * 100);
            m_label.text = name + " " + model.state.value + (compression > 0 ? " " + compression + "%" : "");
        }
    }
}
