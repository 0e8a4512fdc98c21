using System;
using Selvevel.Food.Shared.API.Output;

namespace Selvevel.Food.Shop.Client
{
    /// <summary>
    /// Wrap CartConfirmationResult with a unique key. Since we cannot use blazor's ordinary (int) key for Grid-items because the values can change, we need something else to loop through the cart confirmation items uniquely.
    /// </summary>
    public class CartConfirmationItem
    {
        /// <summary>
        /// Unique key.
        /// </summary>
        public Guid Key { get; set; }

        ///<inheritdoc cref="CartConfirmationResult"/>
        public CartConfirmationResult Value { get; set; }
    }
}
