/*
 * Base of the reactive atoms. Evaluate makes an atom current while its Compute runs, so each Track
 * made during that run links the reader and the atom being read both ways. Afterwards, atoms that
 * were not read again are unsubscribed. Notify invalidates subscribers, and Flush refreshes the
 * queued atoms after the outermost evaluation ends.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DraneTro.Async
{
    /// <summary>
    /// An atom records the atoms read while it is evaluated; when one of them changes, func atoms
    /// are invalidated and action atoms re-run once no evaluation is in progress.
    /// </summary>
    public abstract class Atom
    {
        /// <summary>
        /// The atom whose Compute is running; nested evaluations save it and restore it in
        /// Evaluate.
        /// </summary>
        static Atom s_current;
        /// <summary>
        /// Stops Flush from re-entering when a refreshed atom calls Flush again; the outer loop
        /// drains anything that gets queued meanwhile.
        /// </summary>
        static bool s_flushing;
        static readonly List<Atom> s_queue = new List<Atom>();

        readonly List<Atom> m_subscribers = new List<Atom>();
        List<Atom> m_dependencies = new List<Atom>();
        protected bool m_valid;

        public static Atom<T> Value<T>(T value) => new Atom<T>(value);
        public static Atom<T> Func<T>(Func<T> pull) => new Atom<T>(pull);
        public static Atom Action(System.Action action) => new ActionAtom(action);

        protected static bool tracking => s_current != null;
        protected bool hasSubscribers => m_subscribers.Count > 0;

        public abstract void Update(bool force = false);
        public void ForceUpdate() => Update(true);

        public virtual void Deactivate()
        {
            foreach (var atom in m_dependencies)
                atom.m_subscribers.Remove(this);
            m_dependencies.Clear();
            m_valid = false;
            // Also leaves the pending queue so it is not refreshed after being detached; its own
            // subscribers are kept.
            s_queue.Remove(this);
        }

        internal abstract void Invalidate();
        internal abstract void Refresh();
        protected abstract void Compute();

        /// <summary>
        /// Makes the atom being evaluated depend on this one.
        /// </summary>
        protected void Track()
        {
            var current = s_current;
            // Skips reads of itself and repeated reads, so an atom read twice in one Compute is
            // added as a dependency once.
            if (current == null || current == this || current.m_dependencies.Contains(this))
                return;
            current.m_dependencies.Add(this);
            if (!m_subscribers.Contains(current))
                m_subscribers.Add(current);
        }

        protected void Evaluate()
        {
            var old = m_dependencies;
            var previous = s_current;
            // A fresh list collects this run's reads, and old is used to drop the atoms that were
            // not read again, e.g. B once a branch stops reading it.
            m_dependencies = new List<Atom>();
            // Set before Compute, so an invalidation raised during Compute marks the atom stale
            // and queues it again instead of being overwritten afterwards.
            m_valid = true;
            s_current = this;
            try {
                Compute();
            }
            finally {
                // Restored in finally, so an exception from Compute cannot leave this atom
                // collecting later reads.
                s_current = previous;
                foreach (var atom in old)
                    if (!m_dependencies.Contains(atom))
                        atom.m_subscribers.Remove(this);
                // Returns early when an outer evaluation is still running, so queued atoms run
                // only after the outermost Evaluate ends.
                Flush();
            }
        }

        protected void InvalidateSubscribers()
        {
            foreach (var atom in m_subscribers.ToArray())
                atom.Invalidate();
        }

        protected void Notify()
        {
            InvalidateSubscribers();
            Flush();
        }

        protected static void Enqueue(Atom atom)
        {
            if (!s_queue.Contains(atom))
                s_queue.Add(atom);
        }

        static void Flush()
        {
            if (s_current != null || s_flushing)
                return;
            s_flushing = true;
            while (s_queue.Count > 0) {
                var atom = s_queue[0];
                s_queue.RemoveAt(0);
                try {
                    atom.Refresh();
                }
                catch (Exception e) {
                    // One atom's exception is logged and the loop goes on with the next queued
                    // atom.
                    Debug.LogException(e);
                }
            }
            s_flushing = false;
        }
    }
}
