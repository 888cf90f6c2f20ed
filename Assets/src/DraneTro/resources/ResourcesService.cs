/*
 * Loads sprites from Resources by name and caches each result per name, including a null when
 * nothing was found.
 */
using System.Collections.Generic;
using UnityEngine;

namespace DraneTro.resources
{
    /// <summary>
    /// Sprites are looked up in each atlas folder in turn, "<atlas>/<name>", then by the bare name.
    /// </summary>
    public class ResourcesService
    {
        private readonly string[] m_atlases;
        private readonly Dictionary<string, Sprite> m_sprites = new Dictionary<string, Sprite>();

        public ResourcesService(string[] atlases)
        {
            m_atlases = atlases ?? new string[0];
        }

        public Sprite LoadSprite(string name)
        {
            Sprite sprite;
            // A cached null, or a sprite that has since been destroyed, fails this check, so the
            // search runs again.
            if (m_sprites.TryGetValue(name, out sprite) && sprite != null)
                return sprite;
            foreach (var atlas in m_atlases)
            {
                // TrimEnd avoids a doubled slash: atlas "ui/" and name "ok" give "ui/ok".
                sprite = UnityEngine.Resources.Load<Sprite>(atlas.TrimEnd('/') + "/" + name);
                if (sprite != null)
                    break;
            }
            // Either no atlas held the sprite, or no atlases were given.
            if (sprite == null)
                sprite = UnityEngine.Resources.Load<Sprite>(name);
            return m_sprites[name] = sprite;
        }
    }
}
