/*
 * Read-only view of an atom's value; covariant, so an IAtom<string> can be used as an
 * IAtom<object>.
 */
namespace DraneTro.Async
{
    public interface IAtom<out T>
    {
        T value { get; }
    }
}
