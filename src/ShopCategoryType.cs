/*
 * Two shop category kinds, where ItemGroup is the default zero value.
 */
namespace Selvevel.Food.Shop.Client
{
    public enum ShopCategoryType
    {
        ItemGroup,
        Discount
    }
}
