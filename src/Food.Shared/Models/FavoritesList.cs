namespace Selvevel.Food.Shared.Models
{
    /// <summary>
    /// A favorites list (menu) of a customer as the server keeps it.
    /// </summary>
    public class FavoritesList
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
