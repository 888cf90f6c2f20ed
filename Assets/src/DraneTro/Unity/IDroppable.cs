/*
 * Something that can be dropped; Router calls Drop on every scene it pops.
 */
namespace DraneTro.Unity
{
    public interface IDroppable
    {
        void Drop();
    }
}
