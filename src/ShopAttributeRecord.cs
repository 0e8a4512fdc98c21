using Selvevel.Food.Shared.Models;

namespace Selvevel.Food.Shop.Client
{
    /// <summary>
    /// The shop attribute record.
    /// </summary>
    public class ShopAttributeRecord
    {
        /// <summary>
        /// Key.
        /// </summary>
        public string Key { get; set; }

        /// <summary>
        /// Value.
        /// </summary>
        public string Value { get; set; }
    }
}
