// Stand-in for the Unity engine (its host side): frames, input, clicks, pause/quit and a text picture of the screen.
using System;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

namespace StandIn
{
    public static class Host
    {
        static string s_dataPath = "./save";

        public static string dataPath
        {
            get => s_dataPath;
            set { s_dataPath = value; PlayerPrefs.Unload(); }
        }

        public static void Reset() => World.Reset();

        public static void Frame() => World.Frame();

        public static void Run(float seconds)
        {
            for (int i = Math.Max(seconds > 0 ? 1 : 0, (int)Math.Round(seconds * 60)); i > 0; i--) World.Frame();
        }

        public static void Press(float x, float y) => Input.Press(x, y);

        public static void Move(float x, float y) => Input.Move(x, y);

        public static void Release() => Input.Release();

        public static void Key(KeyCode key) => Input.Key(key);

        /// <summary>
        /// The first active object of that name with an interactable Button; listeners' exceptions reach the caller.
        /// </summary>
        public static bool Click(string objectName)
        {
            var button = World.Objects().Where(go => go.name == objectName)
                .SelectMany(go => go.GetComponents<Button>()).FirstOrDefault(b => b.interactable);
            button?.onClick.Invoke();
            return button != null;
        }

        public static void Pause(bool paused) => World.Broadcast(World.PAUSE, paused);

        public static void Quit()
        {
            World.Broadcast(World.QUIT, null);
            PlayerPrefs.Save();
        }

        /// <summary>
        /// Each root canvas, then, indented by depth, every active object under it that shows text or an interactable button.
        /// </summary>
        public static string Describe()
        {
            var sb = new StringBuilder();
            foreach (var c in World.Objects().Select(go => go.GetComponent<Canvas>()).Where(c => c != null && c.rootCanvas == c))
                Describe(c.gameObject, 0, sb);
            return sb.ToString();
        }

        static void Describe(GameObject go, int depth, StringBuilder sb)
        {
            if (!go.activeSelf) return;
            var text = go.GetComponents<Text>().Select(g => g.text).FirstOrDefault(t => !string.IsNullOrEmpty(t));
            var button = go.GetComponent<Button>();
            bool clickable = button != null && button.interactable;
            if (depth == 0 || text != null || clickable)
                sb.Append(' ', depth * 2).Append(go.name).Append(text != null ? ": \"" + text.Replace("\n", "\\n") + "\"" : "")
                    .Append(clickable ? " [button]" : "").Append('\n');
            foreach (var t in go.transform.m_children) Describe(t.gameObject, depth + 1, sb);
        }
    }
}
