namespace Selvevel.Shared.Enums
{
    /// <summary>
    /// How an order is paid; OnAccount is 0 and so is the default value.
    /// </summary>
    public enum PaymentMethod
    {
        OnAccount,
        Online
    }
}
