namespace Selvevel.Food.Shared.Models
{
    /// <summary>
    /// A group of options that can be chosen for an item.
    /// </summary>
    public class ItemOptionGroup
    {
        /// <summary>
        /// Unique id of the record.
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Name of the group.
        /// </summary>
        public string Name { get; set; }
    }
}
