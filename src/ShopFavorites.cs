using System;
using Selvevel.Food.Shared.Models;

namespace Selvevel.Food.Shop.Client
{
    /// <summary>
    /// Extension for mapping a favorites list to a ShopFavorites.
    /// </summary>
    public static class FavoritesListExtensions
    {
        /// <summary>
        /// Perform mapping.
        /// </summary>
        /// <param name="list">entity</param>
        /// <returns>dto</returns>
        public static ShopFavorites ToDto(this FavoritesList list)
        {
            // Rejects a null list up front instead of returning an empty favorites entry.
            if (list is null) throw new ArgumentNullException(nameof(list));

            // Only Id and Name are copied; the list's items are not part of this object.
            return new ShopFavorites
            {
                Id = list.Id,
                Name = list.Name
            };
        }
    }

    /// <summary>
    /// The favorites list of a customer.
    /// </summary>
    public class ShopFavorites
    {
        /// <summary>
        /// Unique id of the record.
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Name of the list.
        /// </summary>
        public string Name { get; set; }
    }
}
