/*
 * Reasons a purchase can fail, carried by StoreException.
 */
namespace DraneTro.Purchasing
{
    public enum StoreError
    {
        UserError
    }
}
