/*
 * Base asset for drop builders; it exposes the asset name through IDropBuilder and leaves drop
 * checks and building to subclasses.
 */
using UnityEngine;

namespace DraneTro.DropSystem {
 
    public abstract class DropBuilder : ScriptableObject, IDropBuilder {
        string IDropBuilder.name { get => name; }

        public abstract bool HasDrop(IDropBuilderContext context);

        public abstract object Build(IDropBuilderContext context);
    }
}
