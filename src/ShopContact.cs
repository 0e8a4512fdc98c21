using System.ComponentModel.DataAnnotations;

namespace Selvevel.Food.Shop.Client
{
    #pragma warning disable CA1056
    /// <summary>
    /// Mesage from the website contactform.
    /// </summary>
    public class ShopContact
    {
        /// <summary>
        /// Email address of the customer.
        /// </summary>
        [EmailAddress]
        [Required]
        [StringLength(250)]
        public string Email { get; set; }

        /// <summary>
        /// Message.
        /// </summary>
        [Required]
        public string Message { get; set; }

        /// <summary>
        /// Customer name.
        /// </summary>
        [Required]
        [StringLength(50)]
        public string Name { get; set; }

        /// <summary>
        /// Customer phonenumber.
        /// </summary>
        [Phone]
        [StringLength(20)]
        public string Phone { get; set; }
    }
    #pragma warning restore CA1056
}
