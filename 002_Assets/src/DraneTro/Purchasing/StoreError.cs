namespace DraneTro.Purchasing
{
    public enum StoreError
    {
        Unknown,
        NotInitialized,
        ProductUnavailable,
        PaymentDeclined,
        UserError
    }
}
