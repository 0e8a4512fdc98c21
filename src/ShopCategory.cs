using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;

namespace Selvevel.Food.Shop.Client
{
    /// <summary>
    /// The product itemgroup to display on the website.
    /// </summary>
    public class ShopCategory
    {
        /// <summary>
        /// Deadline of the itemgroup.
        /// </summary>
        public TimeSpan? Deadline { get; set; }

        /// <summary>
        /// The description of the item group.
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Unique id of the record.
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Name of the itemgroup.
        /// </summary>
        [Required]
        public string Name { get; set; }

        /// <summary>
        /// Id of the parent.
        /// </summary>
        public int? ParentItemGroupId { get; set; }

        /// <summary>
        /// Path of the itemgroup.
        /// If the name of the group is 'bakery', the Path is 'bakery'.
        /// If the group is a child of the bakery group the path is 'big' the path is bakery/buns/big.
        /// </summary>
        public string Path { get; set; }

        /// <summary>
        /// The type of document to display.
        /// </summary>
        public ShopCategoryType Type { get; set; }

        /// <summary>
        /// Files connected to the item.
        /// </summary>
        public IEnumerable<ShopFile> Files { get; set; }
    }
}
