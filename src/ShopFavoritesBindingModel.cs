using System.ComponentModel.DataAnnotations;
using Selvevel.Food.Shared.Models;

namespace Selvevel.Food.Shop.Client
{
    /// <summary>
    /// A favorites list item add or delete command.
    /// </summary>
    public class ShopFavoritesBindingModel
    {
        /// <summary>
        /// Add or delete.
        /// </summary>
        public ItemAction Action { get; set; }

        /// <summary>
        /// Specific list. If not set, the addition/deletion should be applied to all lists.
        /// </summary>
        public int? Id { get; set; }

        /// <summary>
        /// The item to be added or deleted. Use the ItemId as identifier.
        /// </summary>
        [Range(1, int.MaxValue)]
        public int ItemId { get; set; }

        /// <summary>
        /// Specific unit.
        /// </summary>
        [StringLength(50)]
        public string Unit { get; set; }

        /// <summary>
        /// Unit weight.
        /// </summary>
        public decimal? UnitWeight { get; set; }
    }
}
