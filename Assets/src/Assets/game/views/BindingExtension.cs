/*
 * React wraps an action in an atom, runs it once at once, then adds it to the binding.
 */
using System;
using DraneTro.Async;

namespace Assets.game.views
{
    internal static class BindingExtension
    {
        public static void React( this Binding binding, Action action )
        {
            Atom atom = Atom.Action( action );
            atom.Update();

            binding += atom;
        }
    }
}
