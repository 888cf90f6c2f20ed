using System;
using System.Collections.Generic;
using System.IO;
using DraneTro.Async;
using UnityEngine;

namespace DraneTro.Unity
{
    /// <summary>
    /// One atom per address. Nothing is downloaded: an address naming a local file (a path or a
    /// file:// URL) that exists gives a texture named after it; any other stays null.
    /// </summary>
    public static class ImageLoader
    {
        private static readonly Dictionary<string, Atom<Texture2D>> s_images = new Dictionary<string, Atom<Texture2D>>();

        public static IAtom<Texture2D> Get(string url)
        {
            Atom<Texture2D> atom;
            var key = url ?? "";
            if (!s_images.TryGetValue(key, out atom))
                s_images[key] = atom = Atom.Value(Load(url));
            return atom;
        }

        private static Texture2D Load(string url)
        {
            if (string.IsNullOrEmpty(url))
                return null;
            Uri uri;
            var path = Uri.TryCreate(url, UriKind.Absolute, out uri) && uri.IsFile ? uri.LocalPath : url;
            if (!File.Exists(path))
                return null;
            return new Texture2D(2, 2) { name = path };
        }
    }
}
