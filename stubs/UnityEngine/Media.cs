// Stand-in for the Unity engine (Texture2D, Sprite, AudioClip, TextAsset): no pixels or sound, only names and text.
namespace UnityEngine
{
    public sealed class Texture2D : Object
    {
        public Texture2D(int width, int height) { }
    }

    public sealed class Sprite : Object { }

    public sealed class AudioClip : Object { }

    public class TextAsset : Object
    {
        public TextAsset(string text = "") { this.text = text; }

        public string text { get; }
    }
}
