namespace Selvevel.Food.Shared.Models
{
    /// <summary>
    /// Where a price comes from; Item, the item's own price, is 0 and so is the default value.
    /// </summary>
    public enum PriceSource
    {
        Item,
        PriceList,
        Customer,
        Discount
    }
}
