using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Selvevel.Food.Shared.Models;

namespace Selvevel.Food.Shop.Client
{
    /// <summary>
    /// An shop customer. Total replacement for Customer.
    /// </summary>
    public class ShopCustomer
    {
        /// <summary>
        /// Unique id of the record.
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Account number.
        /// </summary>
        public string AccountNumber { get; set; }

        /// <summary>
        /// Email adres.
        /// </summary>
        public string Email { get; set; }

        /// <summary>
        /// If enabled hide all prices of the logged/selected customer in the webshop.
        /// </summary>
        public bool HidePriceInWebshop { get; set; }

        /// <summary>
        /// Company name.
        /// </summary>
        [Required]
        [StringLength(250)]
        public string Name { get; set; }

        /// <summary>
        /// Is subscribed to the newsletter.
        /// </summary>
        public bool Newsletter { get; set; }

        /// <summary>
        /// Phone.
        /// </summary>
        [Phone]
        [StringLength(20)]
        public string Phone { get; set; }

        /// <summary>
        /// VAT number.
        /// </summary>
        [StringLength(50)]
        public string VatNumber { get; set; }

        /// <summary>
        /// List of delivery adresses.
        /// </summary>
        public IEnumerable<Selvevel.Food.Shared.API.Input.AddressModel> Addresses { get;  set; }
    }
}
