// Stand-in for the Unity engine (Texture, Texture2D, Sprite, AudioClip, TextAsset): no pixels or sound, only names and text.
namespace UnityEngine;

public class Texture : Object
{
    public int width { get; protected set; }
    public int height { get; protected set; }
}

public sealed class Texture2D : Texture
{
    public Texture2D(int width, int height) { this.width = width; this.height = height; }

    public bool LoadImage(byte[] data) => true;
}

public sealed class Sprite : Object { }

public sealed class AudioClip : Object { }

public class TextAsset : Object
{
    public TextAsset(string text = "") { this.text = text; }

    public string text { get; }
}
