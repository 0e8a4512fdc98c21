/*
 * Holds the amount, status and redirect target of an order's payment.
 */
using Selvevel.Food.Shared.Models;

namespace Selvevel.Food.Shop.Client
{
    public class ShopPayment
    {
        public decimal Amount { get; set; }

        public string PaymentRedirect { get; set; }

        public PaymentTransactionStatus Status { get; set; }
    }
}
