using System.ComponentModel.DataAnnotations;

namespace Selvevel.Food.Shop.Client
{
    /// <summary>
    /// A favorites list to create or rename.
    /// </summary>
    public class ShopFavoritesModel
    {
        /// <summary>
        /// The list to rename. If not set, a new list is created.
        /// </summary>
        public int? Id { get; set; }

        /// <summary>
        /// Name of the list.
        /// </summary>
        [Required]
        [StringLength(100)]
        public string Name { get; set; }
    }
}
