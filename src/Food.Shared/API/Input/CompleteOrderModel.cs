using System.ComponentModel.DataAnnotations;
using Selvevel.Shared.Enums;

namespace Selvevel.Food.Shared.API.Input
{
    /// <summary>
    /// What an order takes beside the lines in the cart.
    /// </summary>
    public class CompleteOrderModel : ConfirmCartModel
    {
        public PaymentMethod PaymentMethod { get; set; }

        [StringLength(500)]
        public string Comment { get; set; }

        /// <summary>
        /// The customer's own reference for the order.
        /// </summary>
        [StringLength(50)]
        public string Reference { get; set; }
    }
}
