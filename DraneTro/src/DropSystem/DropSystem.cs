/*
 * Asset listing drop builders. GetDrop returns the first one whose asset name matches and throws
 * ArgumentException when none does.
 */
using System;
using UnityEngine;

namespace DraneTro.DropSystem {
    [CreateAssetMenu(fileName = "DropSystem", menuName = "DraneTro/Drop System/Drop System", order = 20)]
    public sealed class DropSystem : ScriptableObject {
        [SerializeField]
        DropBuilder[] m_drops;

        public IDropBuilder GetDrop(string name) {
            var drop = Array.Find(m_drops, d => d.name == name);
            if (drop == null)
                throw new ArgumentException($"Drop with name {name} not exists");

            return drop;
        }
    }
}
