/*
 * Gives drops from a list in order. Each entry can drop up to its count times, with 0 meaning
 * unlimited, and only while its inner builder has a drop. Counts live in the context under each
 * entry's GUID, and with auto reset, running out clears every count. For entries A with count 2
 * and B with count 1, builds give A, A, B, then A again.
 */
using System;
using System.Linq;
using UnityEngine;

namespace DraneTro.DropSystem.Builders {
    [CreateAssetMenu(fileName = "Sequence", menuName = "DraneTro/Drop System/Sequence Drops", order = 40)]
    public sealed class SequenceDropBuilder : DropBuilder {

        [SerializeField]
        public LimitedDrop[] m_drops;

        [SerializeField]
        public bool m_autoReset = true;

        public override bool HasDrop(IDropBuilderContext context) {
            if (!m_drops.Any(d => IsDroppable(context, d)) && m_autoReset) {
                // Resets every entry and then checks again; without auto reset, an exhausted
                // sequence has no drop.
                Restart(context);
            }

            return m_drops.Any(d => IsDroppable(context, d));
        }

        public override object Build(IDropBuilderContext context) {
            if (!HasDrop(context))
                throw new NoDropException(name);

            var drop = m_drops.First(d => IsDroppable(context, d));
            var guid = drop.guid;

            var count = GetDropCount(context, guid);
            // Counted before building, so the count rises even if the inner build throws.
            SetDropCount(context, guid, count + 1);

            return drop.drop.Build(context);
        }

        void Restart(IDropBuilderContext context) {
            foreach (var drop in m_drops) {
                SetDropCount(context, drop.guid, 0);
            }
        }

        bool IsDroppable(IDropBuilderContext context, LimitedDrop d) {
            return (d.count == 0 || GetDropCount(context, d.guid) < d.count) && d.drop.HasDrop(context);
        }

        int GetDropCount(IDropBuilderContext context, string guid) {
            return context.GetInt(guid, 0);
        }

        void SetDropCount(IDropBuilderContext context, string guid, int value) {
            context.SetInt(guid, value);
        }

        [Serializable]
        public class LimitedDrop {
            public DropBuilder drop;
            public string guid = System.Guid.NewGuid().ToString();
            public int count = 1;
        }

    }
}
