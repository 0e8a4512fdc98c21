using System;

namespace Selvevel.Food.Shared.Models
{
    /// <summary>
    /// A day of the week on which a customer receives deliveries.
    /// </summary>
    public class DeliveryDay
    {
        public DayOfWeek Day { get; set; }
    }
}
