namespace Selvevel.Food.Shared.Models
{
    /// <summary>
    /// The VAT code of an item; Zero is 0 and so is the default value.
    /// </summary>
    public enum Vat
    {
        Zero,
        Low,
        High
    }
}
