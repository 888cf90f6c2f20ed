using System;
using System.Collections.Generic;

namespace DraneTro.Async
{
    /// <summary>
    /// Deactivates the atoms added to it when disposed; it can be reused afterwards.
    /// </summary>
    public sealed class Binding : IDisposable
    {
        readonly List<Atom> m_atoms = new List<Atom>();

        public static Binding operator +(Binding binding, Atom atom)
        {
            binding.m_atoms.Add(atom);
            return binding;
        }

        public void Dispose()
        {
            m_atoms.ForEach(atom => atom.Deactivate());
            m_atoms.Clear();
        }
    }
}
