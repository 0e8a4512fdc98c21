/*
 * Describes an order line and the transactions recorded against it, as plain data.
 */
using System;
using System.Collections.Generic;

namespace Selvevel.Food.Shop.Client
{
    public class ShopOrderLine
    {
        public IEnumerable<ShopAttributeRecord> Attributes { get; set; }

        public string Description { get; set; }

        public int ItemId { get; set; }

        public string ItemNumber { get; set; }

        /// <summary>
        /// LinePrice is stored as given; this type does not derive it from UnitPrice and Quantity.
        /// </summary>
        public decimal LinePrice { get; set; }

        public string Name { get; set; }

        public decimal? Pieces { get; set; }

        public decimal Quantity { get; set; }

        /// <summary>
        /// QuantityOrdered and UnitOrdered sit beside Quantity and Unit, so a line can carry two
        /// quantity and unit pairs, and the ordered pair is optional.
        /// </summary>
        public decimal? QuantityOrdered { get; set; }

        public IEnumerable<ShopOrderLineTransaction> Transactions { get; set; }

        public string Unit { get; set; }

        public string UnitOrdered { get; set; }

        public decimal UnitPrice { get; set; }

        public decimal? UnitWeight { get; set; }
    }

    /// <summary>
    /// One transaction entry of a line, with its own quantity, unit, tare, batch and creation time.
    /// </summary>
    public class ShopOrderLineTransaction
    {
        public string Batch { get; set; }

        public DateTime Created { get; set; }

        public decimal Quantity { get; set; }

        public decimal Tare { get; set; }

        public string Unit { get; set; }
    }
}
