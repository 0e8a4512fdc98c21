/*
 * Allergen flags, each member its own bit, so an item's allergens combine with bitwise OR, as Eggs
 * | Milk gives 68; None means no allergen.
 */
using System;

namespace Selvevel.Food.Shared.Models
{
    /// <summary>
    /// The allergens an item contains; None is 0.
    /// </summary>
    [Flags]
    public enum Allergens
    {
        None = 0,
        Gluten = 1,
        Crustaceans = 2,
        Eggs = 4,
        Fish = 8,
        Peanuts = 16,
        Soybeans = 32,
        Milk = 64,
        Nuts = 128,
        Celery = 256,
        Mustard = 512,
        Sesame = 1024,
        Sulphites = 2048,
        Lupin = 4096,
        Molluscs = 8192
    }
}
