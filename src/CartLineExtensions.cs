/*
 * Maps a cart line entity onto the ShopCart transfer object with one extension method that copies
 * fields one to one. The item group fields and PriceSource are not filled in, and SelectedOptions
 * keeps its empty-array default.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Selvevel.Food.Shared.Models;
using Selvevel.Shared.Models;

namespace Selvevel.Food.Shop.Client
{
    /// <summary>
    /// Extension for mapping a cart item to a ShopCartItem.
    /// </summary>
    public static class CartLineExtensions
    {
        /// <summary>
        /// Perform mapping.
        /// </summary>
        /// <param name="line">entity</param>
        /// <returns>dto</returns>
        public static ShopCart ToDto(this CartLine line)
        {
            // A null line throws instead of producing an empty cart entry.
            if (line is null) throw new ArgumentNullException(nameof(line));

            // Item may be null; then ItemNumber comes out null while every other copied field is
            // still set.
            return new ShopCart
            {
                Deadline = line.Deadline,
                DeliveryDate = line.DeliveryDate,
                Id = line.Id,
                ItemId = line.ItemId,
                ItemName = line.ItemName,
                ItemNumber = line.Item?.ItemNumber,
                Pieces = line.Pieces,
                Quantity = line.Quantity,
                Unit = line.Unit,
                UnitPrice = line.UnitPrice,
                UnitWeight = line.UnitWeight,
                Vat = line.Vat
            };
        }
    }
}
