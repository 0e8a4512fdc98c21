/*
 * Carries one order as shown in the shop: its lines, payment, delivery and packing slip references
 * and its status. It holds only data, with no behaviour.
 */
using System;
using System.Collections.Generic;
using Selvevel.Shared.Enums;

namespace Selvevel.Food.Shop.Client
{
    public class ShopOrder
    {
        public IEnumerable<ShopAttributeRecord> Attributes { get; set; }

        public string Comment { get; set; }

        public DateTime Date { get; set; }

        public int? DeliveryMethodId { get; set; }

        public int Id { get; set; }

        /// <summary>
        /// Lines, Attributes and Payment have no default, so they stay null unless set.
        /// </summary>
        public IEnumerable<ShopOrderLine> Lines { get; set; }

        public string OrderNumber { get; set; }

        /// <summary>
        /// PackingSlipId is nullable, so an order need not have a packing slip;
        /// ShopPackingSlip.Orders holds the same link from the slip side.
        /// </summary>
        public int? PackingSlipId { get; set; }

        public string PackingSlipNumber { get; set; }

        public ShopPayment Payment { get; set; }

        public PaymentMethod PaymentMethod { get; set; }

        public string Reference { get; set; }

        public string Route { get; set; }

        public OrderStatus Status { get; set; }
    }
}
