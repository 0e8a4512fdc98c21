namespace Selvevel.Shared.Enums
{
    /// <summary>
    /// State of an order; New is 0 and so is the default value.
    /// </summary>
    public enum OrderStatus
    {
        New,
        Processing,
        Delivered,
        Cancelled
    }
}
