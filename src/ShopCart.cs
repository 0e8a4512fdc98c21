using System;
using System.ComponentModel.DataAnnotations;
using Selvevel.Food.Shared.Models;

namespace Selvevel.Food.Shop.Client
{
    /// <summary>
    /// The item inside a shopping cart.
    /// </summary>
    public class ShopCart
    {
        /// <summary>
        /// cart line unique id.
        /// </summary>
        public Guid Id { get; set; }

        /// <summary>
        /// deadline of the Item.
        /// </summary>
        public DateTime? Deadline { get; set; }

        /// <summary>
        /// DeliveryDate of the Item.
        /// </summary>
        public DateTime DeliveryDate { get; set; }

        /// <summary>
        /// ItemGroupId of the Item.
        /// </summary>
        public int? ItemGroupId { get; set; }

        /// <summary>
        /// The name of the itemgroup.
        /// </summary>
        public string ItemGroupName { get; set; }

        /// <summary>
        /// The ItemGroupPath.
        /// </summary>
        public string ItemGroupPath { get; set; }

        /// <summary>
        /// ItemId of the Item.
        /// </summary>
        public int ItemId { get; set; }

        /// <summary>
        /// The name of the item.
        /// </summary>
        public string ItemName { get; set; }

        /// <summary>
        /// Num of the Item.
        /// </summary>
        public string ItemNumber { get; set; }

        /// <summary>
        /// Number of packages to delivered.
        /// </summary>
        public decimal Pieces { get; set; }

        /// <summary>
        /// Pricesource.
        /// </summary>
        public PriceSource PriceSource { get; set; }

        /// <summary>
        /// Quantity of the Item.
        /// </summary>
        public decimal Quantity { get; set; }

        /// <summary>
        /// Unit of the Item.
        /// </summary>
        public string Unit { get; set; }

        /// <summary>
        /// UnitPrice of the Item.
        /// </summary>
        public decimal UnitPrice { get; set; }

        /// <summary>
        /// If there is a fixed unit weight, this value contains the weigth of a mutable package.
        /// </summary>
        public decimal? UnitWeight { get; set; }

        /// <summary>
        /// Vat of the Item.
        /// </summary>
        public Vat Vat { get; set; }

        /// <summary>
        /// Options for the ordered item.
        /// </summary>
        public System.Collections.Generic.IEnumerable<int> SelectedOptions { get; set; } = Array.Empty<int>();
    }
}
