using System;
using Selvevel.Shared.Models;

namespace Selvevel.Food.Shared.Models
{
    /// <summary>
    /// A line in the shopping cart as the server keeps it.
    /// </summary>
    public class CartLine
    {
        /// <summary>
        /// Unique id of the line.
        /// </summary>
        public Guid Id { get; set; }

        /// <summary>
        /// Last moment the line can be ordered, if the item has a cut-off time.
        /// </summary>
        public DateTime? Deadline { get; set; }

        public DateTime DeliveryDate { get; set; }

        public int ItemId { get; set; }

        public string ItemName { get; set; }

        /// <summary>
        /// The catalog item of the line.
        /// </summary>
        public Item Item { get; set; }

        public decimal Pieces { get; set; }

        public decimal Quantity { get; set; }

        public string Unit { get; set; }

        public decimal UnitPrice { get; set; }

        public decimal? UnitWeight { get; set; }

        public Vat Vat { get; set; }
    }
}
