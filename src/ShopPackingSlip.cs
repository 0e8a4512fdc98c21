/*
 * Groups orders under one packing slip number and date.
 */
using System;
using System.Collections.Generic;

namespace Selvevel.Food.Shop.Client
{
    public class ShopPackingSlip
    {
        public DateTime Date { get; set; }

        public int Id { get; set; }

        public IEnumerable<ShopOrder> Orders { get; set; }

        public string PackingSlipNumber { get; set; }
    }
}
