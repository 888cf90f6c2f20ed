using System;
using System.Collections.Generic;

namespace DraneTro.Unity
{
    public abstract class Router<TScene> where TScene : class, IScene, IDroppable
    {
        private class Entry
        {
            public TScene scene;
            public bool pausesBelow;
            public Action onClosed;
        }

        private readonly List<Entry> m_stack = new List<Entry>();

        public TScene activeScene => m_stack.Count > 0 ? m_stack[m_stack.Count - 1].scene : null;

        public Type activeSceneType => activeScene?.GetType();

        protected virtual void OnCreated(TScene scene)
        {
        }

        protected virtual void OnResumed(TScene scene)
        {
        }

        /// <summary>
        /// Replaces the whole stack: every scene is dropped, top first, before the new one is built.
        /// </summary>
        public void SetScene<T>(Func<T> factory) where T : TScene
        {
            var closed = Pop(0);
            Push(factory(), false, null);
            Closed(closed);
        }

        /// <summary>
        /// A full-screen push pauses the scene below until the pushed one goes away; a dialog
        /// (pausePrevious false) leaves it running. onClosed fires when the pushed scene is dropped.
        /// </summary>
        public void PushScene<T>(Func<T> factory, bool pausePrevious = true, Action onClosed = null) where T : TScene
        {
            var below = activeScene;
            if (pausePrevious && below != null)
                below.Pause();
            Push(factory(), pausePrevious && below != null, onClosed);
        }

        /// <summary>
        /// Drops the scene and every scene above it and resumes the one that becomes active; the
        /// closed callbacks run last, so they see the resumed scene on top.
        /// </summary>
        public void RouteBack(TScene scene)
        {
            var index = m_stack.FindIndex(e => e.scene == scene);
            if (index < 0)
                return;
            var closed = Pop(index);
            var active = activeScene;
            if (active != null)
            {
                if (closed[closed.Count - 1].pausesBelow)
                    active.Resume();
                OnResumed(active);
            }
            Closed(closed);
        }

        private void Push(TScene scene, bool pausesBelow, Action onClosed)
        {
            m_stack.Add(new Entry { scene = scene, pausesBelow = pausesBelow, onClosed = onClosed });
            OnCreated(scene);
        }

        private List<Entry> Pop(int index)
        {
            var closed = new List<Entry>();
            for (var i = m_stack.Count - 1; i >= index; i--)
            {
                closed.Add(m_stack[i]);
                m_stack.RemoveAt(i);
            }
            foreach (var entry in closed)
                entry.scene.Drop();
            return closed;
        }

        private static void Closed(List<Entry> closed)
        {
            foreach (var entry in closed)
                entry.onClosed.TryInvoke();
        }
    }
}
