using System.ComponentModel.DataAnnotations;

namespace Selvevel.Food.Shared.API.Input
{
    /// <summary>
    /// A delivery address of a customer.
    /// </summary>
    public class AddressModel
    {
        [Required]
        [StringLength(250)]
        public string Street { get; set; }

        [StringLength(20)]
        public string Number { get; set; }

        [StringLength(20)]
        public string ZipCode { get; set; }

        [StringLength(250)]
        public string City { get; set; }

        /// <summary>
        /// Country code, ex: 'NL'.
        /// </summary>
        [StringLength(2)]
        public string Country { get; set; }
    }
}
