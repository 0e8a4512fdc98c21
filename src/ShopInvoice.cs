using System;

namespace Selvevel.Food.Shop.Client
{
    /// <summary>
    /// An invoice of the customer.
    /// </summary>
    public class ShopInvoice
    {
        public decimal Amount { get; set; }

        public DateTime Date { get; set; }

        public int Id { get; set; }

        public string InvoiceNumber { get; set; }
    }
}
