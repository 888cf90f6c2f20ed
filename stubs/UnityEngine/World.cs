// Stand-in for the Unity engine (the player loop): scene roots, messages, activation, frames, destruction, cloning.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class World
    {
        internal const int AWAKE = 0, ON_ENABLE = 1, START = 2, UPDATE = 3, FIXED_UPDATE = 4, LATE_UPDATE = 5, ON_DISABLE = 6, ON_DESTROY = 7, PAUSE = 8, QUIT = 9;
        static readonly string[] s_names = { "Awake", "OnEnable", "Start", "Update", "FixedUpdate", "LateUpdate", "OnDisable", "OnDestroy", "OnApplicationPause", "OnApplicationQuit" };
        static readonly Dictionary<Type, MethodInfo[]> s_methods = new Dictionary<Type, MethodInfo[]>();
        internal static readonly List<Transform> s_roots = new List<Transform>();
        static readonly List<Object> s_doomed = new List<Object>();

        /// <summary>
        /// The most derived declaration wins, private or not, like Unity's message lookup.
        /// </summary>
        static MethodInfo Method(Type type, int msg)
        {
            MethodInfo[] ms;
            if (!s_methods.TryGetValue(type, out ms))
            {
                s_methods[type] = ms = new MethodInfo[s_names.Length];
                for (int i = 0; i < ms.Length; i++)
                    for (var t = type; t != typeof(Object) && ms[i] == null; t = t.BaseType)
                        ms[i] = t.GetMethod(s_names[i], BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic,
                            null, i == PAUSE ? new[] { typeof(bool) } : Type.EmptyTypes, null);
            }
            return ms[msg];
        }

        /// <summary>
        /// Like Unity, an exception in a message is logged and the frame goes on.
        /// </summary>
        internal static void Send(Object o, int msg, object arg = null)
        {
            var m = Method(o.GetType(), msg);
            // The returned value is dropped, so a message written as an IEnumerator (which Unity
            // runs as a coroutine, as with Start) runs none of its body here.
            try { m?.Invoke(o, msg == PAUSE ? new[] { arg } : null); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
        }

        internal static void Enable(Component c)
        {
            if (c.m_destroyed || !c.gameObject.activeInHierarchy) return;
            if (!c.m_awoken) { c.m_awoken = true; Send(c, AWAKE); }
            var b = c as Behaviour;
            if (b == null || !b.isActiveAndEnabled || c.m_enableSent || c.m_destroyed) return;
            c.m_enableSent = true;
            Send(c, ON_ENABLE);
        }

        internal static void Disable(Component c)
        {
            if (!c.m_enableSent) return;
            c.m_enableSent = false;
            Send(c, ON_DISABLE);
        }

        internal static void ActiveChanged(GameObject go, bool was)
        {
            if (was != go.activeInHierarchy) Walk(go, !was);
        }

        static void Walk(GameObject go, bool on)
        {
            foreach (var c in go.m_components.ToArray()) if (on) Enable(c); else Disable(c);
            foreach (var t in go.m_transform.m_children.ToArray()) if (!on || t.gameObject.activeInHierarchy) Walk(t.gameObject, on);
        }

        internal static List<GameObject> Objects() => s_roots.SelectMany(t => Active(t.gameObject)).ToList();

        static IEnumerable<GameObject> Active(GameObject go) => go.m_activeSelf && !go.m_destroyed ? go.m_transform.m_children.SelectMany(t => Active(t.gameObject)).Prepend(go) : new GameObject[0];

        static void Phase(int msg)
        {
            foreach (var b in Objects().SelectMany(go => go.m_components.OfType<Behaviour>().ToArray()))
            {
                if (b.m_destroyed || !b.isActiveAndEnabled || (msg == START ? b.m_started : !b.m_started || Method(b.GetType(), msg) == null)) continue;
                b.m_started = true;
                Send(b, msg);
            }
        }

        internal static void Broadcast(int msg, object arg)
        {
            foreach (var c in Objects().SelectMany(go => go.m_components.ToArray())) if (c.m_awoken && !c.m_destroyed) Send(c, msg, arg);
        }

        internal static void Frame()
        {
            Time.Advance();
            Input.NextFrame();
            Phase(START);
            // With 1/60 s frames and 0.02 s steps, five fixed steps run every six frames at
            // timeScale 1: the accumulator goes 0.0167 (none), then 0.0333, 0.03, 0.0267, 0.0233
            // (one each), and the sixth frame's 0.02 passes only through the 1e-5 tolerance.
            for (Time.s_fixedAcc += Time.deltaTime; Time.s_fixedAcc >= Time.fixedDeltaTime - 1e-5f; Time.s_fixedAcc -= Time.fixedDeltaTime)
            {
                Time.s_inFixed = true;
                try { Phase(FIXED_UPDATE); } finally { Time.s_inFixed = false; }
            }
            Phase(UPDATE);
            Phase(LATE_UPDATE);
            while (s_doomed.Count > 0)
            {
                var now = s_doomed.ToArray();
                s_doomed.Clear();
                foreach (var o in now) DestroyNow(o);
            }
        }

        internal static void Destroy(Object o)
        {
            if (o) s_doomed.Add(o);
        }

        static void DestroyNow(Object o)
        {
            var go = o as GameObject;
            var c = o as Component;
            // Destroying a Transform is silently skipped here, while Unity reports an error and
            // points to destroying the GameObject.
            if (!o || c is Transform) return;
            if (go != null)
            {
                if (go.activeInHierarchy) Walk(go, false);
                Kill(go);
                go.m_transform.Siblings().Remove(go.m_transform);
            }
            else if (c != null)
            {
                Disable(c);
                if (c.m_awoken) Send(c, ON_DESTROY);
                c.gameObject.m_components.Remove(c);
            }
            o.m_destroyed = true;
        }

        static void Kill(GameObject go)
        {
            foreach (var c in go.m_components.ToArray())
            {
                if (c.m_awoken && !c.m_destroyed) Send(c, ON_DESTROY);
                c.m_destroyed = true;
            }
            foreach (var t in go.m_transform.m_children.ToArray()) Kill(t.gameObject);
            go.m_destroyed = true;
        }

        internal static void Reset()
        {
            for (var roots = s_roots.ToArray(); roots.Length > 0; roots = s_roots.ToArray())
            {
                s_roots.Clear();
                foreach (var t in roots) Kill(t.gameObject);
            }
            s_doomed.Clear();
            Resources.s_cache.Clear();
            Time.Reset();
            Input.Reset();
            PlayerPrefs.Unload();
        }

        internal static Object Clone(Object original, Transform parent, bool worldStays)
        {
            if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
            var src = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            var root = CopyTree(src, map);
            var copy = map[original];
            copy.name = src.name + "(Clone)";
            foreach (var p in map)
                if (p.Key is Component)
                    foreach (var f in Serial.Fields(p.Key.GetType())) f.SetValue(p.Value, CopyValue(f.GetValue(p.Key), map));
            SetAsset(root, false);
            root.m_transform.Attach(parent);
            // Only the world position is carried over; Unity's Instantiate with worldPositionStays
            // also keeps world rotation and scale.
            if (worldStays && parent != null) root.m_transform.position = src.transform.position;
            if (root.activeInHierarchy) Walk(root, true);
            return copy;
        }

        static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name, true) { m_activeSelf = src.m_activeSelf };
            map[src] = go;
            map[src.m_transform] = go.m_transform;
            foreach (var c in src.m_components) if (!(c is Transform)) map[c] = go.Add(c.GetType());
            foreach (var t in src.m_transform.m_children) CopyTree(t.gameObject, map).m_transform.Attach(go.m_transform);
            return go;
        }

        static void SetAsset(GameObject go, bool asset)
        {
            go.m_asset = asset;
            foreach (var t in go.m_transform.m_children) SetAsset(t.gameObject, asset);
        }

        /// <summary>
        /// References into the cloned tree point at the clones; serializable plain classes are copied field by field
        /// (so a UnityEvent copy has no runtime listeners, as in Unity); other objects are shared.
        /// </summary>
        static object CopyValue(object v, Dictionary<Object, Object> map)
        {
            Object mapped;
            var type = v?.GetType();
            if (v is Object) return map.TryGetValue((Object)v, out mapped) ? mapped : v;
            if (v == null || type.IsValueType || v is string) return v;
            var a = v as Array;
            if (a != null)
            {
                var copy = Array.CreateInstance(type.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) copy.SetValue(CopyValue(a.GetValue(i), map), i);
                return copy;
            }
            if (v is IList)
            {
                var list = (IList)Activator.CreateInstance(type);
                foreach (var e in (IList)v) list.Add(CopyValue(e, map));
                return list;
            }
            if (!Serial.IsSerializable(type)) return v;
            var n = Serial.New(type);
            foreach (var f in Serial.Fields(type)) f.SetValue(n, CopyValue(f.GetValue(v), map));
            return n;
        }
    }
}
