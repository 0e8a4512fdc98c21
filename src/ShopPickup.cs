using Selvevel.Food.Shared.API.Input;

namespace Selvevel.Food.Shop.Client
{
    /// <summary>
    /// A place where the customer can pick up an order.
    /// </summary>
    public class ShopPickup
    {
        public AddressModel Address { get; set; }

        public int Id { get; set; }

        public string Name { get; set; }
    }
}
