using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;
using Selvevel.Food.Shared.Models;

namespace Selvevel.Food.Shop.Client
{
    /// <summary>
    /// A product shown in webshop.
    /// </summary>
    public class ShopItem
    {
        /// <summary>
        /// The allergene values only.
        /// </summary>
        [System.Obsolete("This property will be removed. Use ItemAllergens instead.")]
        public string Allergens { get; set; }

        /// <summary>
        /// The allergene values only.
        /// </summary>
        public Allergens ItemAllergens { get; set; }

        /// <summary>
        /// Item Attributes.
        /// </summary>
        public IEnumerable<ShopAttributeRecord> Attributes { get; set; }

        /// <summary>
        /// If an item cannot be sold on its own, use this filed to combine two items into one unit.
        /// </summary>
        public int? BindingId { get; set; }

        /// <summary>
        /// Cut off time.
        /// </summary>
        public System.TimeSpan? Deadline { get; set; }

        /// <summary>
        /// Detailed product description of the item.
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Extra filed if barcode scanning is used.
        /// </summary>
        public string EAN { get; set; }

        /// <summary>
        /// Item id stored as integer.
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// The item group which this product belongs to.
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
        /// Required product code.
        /// </summary>
        public string ItemNumber { get; set; }

        /// <summary>
        /// The product name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Item OptionGroups.
        /// </summary>
        public IEnumerable<ItemOptionGroup> OptionGroups { get; set; }

        /// <summary>
        /// Optional weight.
        /// </summary>
        public decimal? UnitWeight { get; set; }

        /// <summary>
        /// Item Units.
        /// </summary>
        public List<ShopItemUnit> Units { get; set; }

        /// <summary>
        /// The VAT rate. A VAT code is an indicating how VAT is calculated. Codes are listed below. 
        /// </summary>
        public Vat Vat { get; set; }

        /// <summary>
        /// Files connected to the item.
        /// </summary>
        public IEnumerable<ShopFile> Files { get; set; }
    }
}
