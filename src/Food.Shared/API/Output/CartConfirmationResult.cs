using System;

namespace Selvevel.Food.Shared.API.Output
{
    /// <summary>
    /// The state of the cart lines of one delivery date.
    /// </summary>
    public class CartConfirmationResult
    {
        public DateTime DeliveryDate { get; set; }

        /// <summary>
        /// Total price of the lines, VAT excluded.
        /// </summary>
        public decimal Amount { get; set; }

        /// <summary>
        /// Why the lines can't be ordered; null when they can.
        /// </summary>
        public string Reason { get; set; }

        /// <summary>
        /// Id of the order made of the lines, once placed.
        /// </summary>
        public int? OrderId { get; set; }
    }
}
