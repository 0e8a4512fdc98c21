/*
 * Describes one sales unit of a product, with its price, VAT rate and weight settings.
 */
using System;
using Selvevel.Food.Shared.Models;

namespace Selvevel.Food.Shop.Client
{
    public class ShopItemUnit
    {
        public bool FixedUnitWeight { get; set; }

        public bool IsDefault { get; set; }

        public bool IsPreferred { get; set; }

        public decimal Price { get; set; }

        public PriceSource PriceSource { get; set; }

        public string Unit { get; set; }

        public decimal VatRate { get; set; }

        /// <summary>
        /// Treats VatRate as a fraction and rounds to three decimals: Price 2.345 with VatRate 0.09
        /// gives 2.55605, returned as 2.556.
        /// </summary>
        public decimal PriceInclVat => Math.Round(Price * (decimal.One + VatRate), 3);

        public decimal? Weight { get; set; }
    }
}
