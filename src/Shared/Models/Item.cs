namespace Selvevel.Shared.Models
{
    /// <summary>
    /// A catalog item.
    /// </summary>
    public class Item
    {
        /// <summary>
        /// Product code.
        /// </summary>
        public string ItemNumber { get; set; }
    }
}
