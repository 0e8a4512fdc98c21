namespace Selvevel.Food.Shared.API.Output
{
    /// <summary>
    /// A way the web shop delivers an order.
    /// </summary>
    public class DeliveryMethod
    {
        /// <summary>
        /// Unique id of the record.
        /// </summary>
        public int Id { get; set; }

        public string Name { get; set; }
    }
}
