namespace Selvevel.Food.Shared.Models
{
    /// <summary>
    /// State of a payment at the payment provider; Open is 0 and so is the default value.
    /// </summary>
    public enum PaymentTransactionStatus
    {
        Open,
        Paid,
        Failed,
        Canceled,
        Expired
    }
}
