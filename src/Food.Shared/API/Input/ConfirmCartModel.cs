namespace Selvevel.Food.Shared.API.Input
{
    /// <summary>
    /// How the cart is to be delivered, for checking it before it is ordered.
    /// </summary>
    public class ConfirmCartModel
    {
        /// <summary>
        /// One of the webshop's delivery methods.
        /// </summary>
        public int DeliveryMethodId { get; set; }
    }
}
