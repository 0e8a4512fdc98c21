using System.ComponentModel.DataAnnotations;

namespace Selvevel.Food.Shop.Client
{
    public class ShopNewsletterModel
    {
        /// <summary>
        /// Parameterless constructor for serializers and form binding.
        /// </summary>
        public ShopNewsletterModel()
        {
        }

        /// <summary>
        /// IsEnabled defaults to true, so passing only an address builds a subscribe request; pass
        /// false to unsubscribe.
        /// </summary>
        public ShopNewsletterModel(string emailAddress, bool isEnabled = true)
        {
            EmailAddress = emailAddress;
            IsEnabled = isEnabled;
        }

        /// <summary>
        /// EmailAddress of the subscriber.
        /// </summary>
        [EmailAddress]
        [Required]
        [StringLength(254)]
        public string EmailAddress { get; set; }

        /// <summary>
        /// True for adding the adres to the newsletter, false to remove.
        /// </summary>
        public bool IsEnabled { get; set; }
    }
}
