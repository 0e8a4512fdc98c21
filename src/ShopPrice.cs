/*
 * Holds a price for one item and unit, together with the source of that price.
 */
using Selvevel.Food.Shared.Models;

namespace Selvevel.Food.Shop.Client
{
    public class ShopPrice
    {
        public int ItemId { get; set; }

        public string ItemNumber { get; set; }

        public decimal Price { get; set; }

        public PriceSource Source { get; set; }

        /// <summary>
        /// Unit defaults to kg when a price is created without setting it.
        /// </summary>
        public string Unit { get; set; } = "kg";

        public decimal? UnitWeight { get; set; }
    }
}
