using System;
using System.ComponentModel.DataAnnotations;

namespace Selvevel.Food.Shared.API.Input
{
    /// <summary>
    /// An item to put in the shopping cart for a delivery date.
    /// </summary>
    public class CartLineModel
    {
        public DateTime DeliveryDate { get; set; }

        /// <summary>
        /// The item to order. Use the ItemId as identifier.
        /// </summary>
        [Range(1, int.MaxValue)]
        public int ItemId { get; set; }

        /// <summary>
        /// Number of packages to deliver.
        /// </summary>
        [Range(0, 100000)]
        public decimal Pieces { get; set; }

        [Range(0.001, 100000)]
        public decimal Quantity { get; set; }

        /// <summary>
        /// One of the item's units.
        /// </summary>
        [Required]
        [StringLength(50)]
        public string Unit { get; set; }

        public decimal? UnitWeight { get; set; }
    }
}
