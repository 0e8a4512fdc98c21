using System;
using System.Collections.Generic;
using Selvevel.Food.Shared.Models;

namespace Selvevel.Food.Shop.Client
{
    /// <summary>
    /// Information about the logged in user.
    /// </summary>
    public class ShopUserInfo
    {
        /// <summary>
        /// See ShopCustomer.
        /// </summary>
        public ShopCustomer Customer { get; set; }

        /// <summary>
        /// OPTIONAL. If the account is a sales user, then the id of the selected customer is set.
        /// </summary>
        public int? CustomerId { get; set; }

        /// <summary>
        /// Required value filled with the customer name.
        /// </summary>
        public string CustomerName { get; set; }

        /// <summary>
        /// The customers number.
        /// </summary>
        public string CustomerNumber { get; set; }

        /// <summary>
        /// List of delivery days of the selected customer.
        /// </summary>
        public IEnumerable<DeliveryDay> DeliveryDays { get; set; }

        /// <summary>
        /// Email address.
        /// </summary>
        public string Email { get; set; }

        /// <summary>
        /// Whether the selected customer has inventory.
        /// </summary>
        public bool HasInventory { get; set; }

        /// <summary>
        /// Unique id of the record.
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// List of customers available for a user with Sales role.
        /// </summary>
        public IEnumerable<ShopCustomer> Customers { get; set; } = Array.Empty<ShopCustomer>();

        /// <summary>
        /// List of roles.
        /// </summary>
        public IEnumerable<string> Roles { get; set; }
    }
}
