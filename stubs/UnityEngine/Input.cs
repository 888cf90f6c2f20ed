// Stand-in for the Unity engine (UnityEngine.Input): mouse button 0 is the host's pointer; a key is pressed for one frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        static bool s_held, s_pendingDown, s_down, s_frameHeld;
        static Vector3 s_position;
        static HashSet<KeyCode> s_pendingKeys = new HashSet<KeyCode>(), s_keys = new HashSet<KeyCode>();

        public static Vector3 mousePosition => s_position;

        /// <summary>
        /// Only button 0 works here, unlike Unity.
        /// </summary>
        public static bool GetMouseButton(int button) => button == 0 && s_frameHeld;
        public static bool GetMouseButtonDown(int button) => button == 0 && s_down;
        /// <summary>
        /// True for the one frame after Host.Key; Unity reports it on the frame a held key is let
        /// go.
        /// </summary>
        public static bool GetKeyUp(KeyCode key) => s_keys.Contains(key);

        internal static void Press(float x, float y)
        {
            s_position = new Vector3(x, y, 0);
            if (!s_held) s_pendingDown = true;
            s_held = true;
        }

        internal static void Move(float x, float y) => s_position = new Vector3(x, y, 0);

        internal static void Release() => s_held = false;

        internal static void Key(KeyCode key) => s_pendingKeys.Add(key);

        internal static void NextFrame()
        {
            s_down = s_pendingDown;
            s_frameHeld = s_held || s_down;
            s_pendingDown = false;
            var keys = s_keys;
            s_keys = s_pendingKeys;
            s_pendingKeys = keys;
            s_pendingKeys.Clear();
        }

        internal static void Reset()
        {
            s_held = s_pendingDown = s_down = s_frameHeld = false;
            s_position = default;
            s_pendingKeys.Clear();
            s_keys.Clear();
        }
    }
}
