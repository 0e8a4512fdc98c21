using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace Selvevel.Food.Shop.Client
{
    /// <summary>
    /// Container for list queries.
    /// </summary>
    public class ShopResult<T>
    {
        /// <summary>
        /// Total number of matches, which can be larger than the number of entries in Value when
        /// results are paged.
        /// </summary>
        public int Count { get; set; }

        public IEnumerable<T> Value { get; set; }
    };
}
