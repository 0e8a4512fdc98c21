/*
 * Item actions, where Unspecified is the default zero value.
 */
namespace Selvevel.Food.Shop.Client
{
    public enum ItemAction
    {
        Unspecified,
        Add,
        Update
    }
}
