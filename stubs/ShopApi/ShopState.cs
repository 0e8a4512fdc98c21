// Part of the stand-in for the shop API server (see Program.cs): the shop's state, read from
// seed.json at start and kept in memory, with the cart, order and menu rules that change it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Microsoft.AspNetCore.Http;
using Selvevel.Food.Shared.API.Input;
using Selvevel.Food.Shared.API.Output;
using Selvevel.Food.Shared.Models;
using Selvevel.Food.Shop.Client;
using Selvevel.Shared.Enums;
using Selvevel.Shared.Models;

namespace Selvevel.Food.Shop.ShopApi
{
    /// <summary>
    /// Everything the stand-in knows; the lists are filled from seed.json.
    /// </summary>
    public class ShopState
    {
        public List<ShopCategory> Categories { get; set; }

        public List<ShopItem> Items { get; set; }

        /// <summary>
        /// The customers of the signed-in user.
        /// </summary>
        public List<ShopCustomer> Customers { get; set; }

        /// <summary>
        /// The signed-in user, the stand-in for sign-in.
        /// </summary>
        public ShopUserInfo User { get; set; }

        /// <summary>
        /// Association token to the id of the customer it names.
        /// </summary>
        public Dictionary<string, int> AssociationTokens { get; set; }

        public List<ShopPickup> PickupLocations { get; set; }

        /// <summary>
        /// The addresses known by zip code and number.
        /// </summary>
        public List<GeoLocation> Addresses { get; set; }

        public List<ContentComponent> Content { get; set; }

        public List<DeliveryMethod> DeliveryMethods { get; set; }

        public List<ShopAttributeRecord> Settings { get; set; }

        /// <summary>
        /// Private file path to its download link.
        /// </summary>
        public Dictionary<string, string> PrivateFiles { get; set; }

        public List<FavoritesList> Menus { get; set; }

        /// <summary>
        /// The entries on the menus; Id is the menu's id.
        /// </summary>
        public List<ShopFavoritesBindingModel> MenuItems { get; set; }

        public List<ShopOrder> Orders { get; set; }

        public List<ShopInvoice> Invoices { get; set; }

        /// <summary>
        /// The packing slips; their orders are those in Orders that name them.
        /// </summary>
        public List<ShopPackingSlip> PackingSlips { get; set; }

        public List<CartLine> Cart { get; } = new List<CartLine>();

        public HashSet<string> NewsletterSubscribers { get; } = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        public List<ShopContact> ContactMessages { get; } = new List<ShopContact>();

        /// <summary>
        /// Adds the lines to the cart with the item's name, number, VAT and unit price and answers
        /// the cart; a line past its deadline is refused unless that is ignored.
        /// </summary>
        public IResult SaveCartLines(IEnumerable<CartLineModel> models, bool ignoreItemDeadline)
        {
            var lines = new List<CartLine>();
            foreach (var model in models)
            {
                var item = Items.Find(i => i.Id == model.ItemId);
                var unit = item?.Units.Find(u => u.Unit == model.Unit);
                if (unit == null)
                {
                    return Results.NotFound();
                }
                var line = new CartLine
                {
                    Id = Guid.NewGuid(),
                    Deadline = model.DeliveryDate.Date.AddDays(-1) + item.Deadline,
                    DeliveryDate = model.DeliveryDate.Date,
                    ItemId = item.Id,
                    ItemName = item.Name,
                    Item = new Item { ItemNumber = item.ItemNumber },
                    Pieces = model.Pieces,
                    Quantity = model.Quantity,
                    Unit = unit.Unit,
                    UnitPrice = unit.Price,
                    UnitWeight = model.UnitWeight ?? unit.Weight,
                    Vat = item.Vat
                };
                if (!ignoreItemDeadline && PastDeadline(line))
                {
                    return Results.BadRequest(DeadlineMessage(line));
                }
                lines.Add(line);
            }
            Cart.AddRange(lines);
            return Results.Ok(Cart.Select(l => l.ToDto()));
        }

        /// <summary>
        /// One result for each delivery date in the cart, with the lines of that date.
        /// </summary>
        public List<(CartConfirmationResult Result, List<CartLine> Lines)> Confirm()
        {
            return Cart.GroupBy(l => l.DeliveryDate).OrderBy(g => g.Key).Select(g => (new CartConfirmationResult
            {
                DeliveryDate = g.Key,
                Amount = g.Sum(l => l.Quantity * l.UnitPrice),
                Reason = g.Where(PastDeadline).Select(DeadlineMessage).FirstOrDefault()
            }, g.ToList())).ToList();
        }

        /// <summary>
        /// Turns each delivery date that can be ordered (all with ignoreItemDeadline) into an order
        /// and takes its lines out of the cart; the results are keyed by the date.
        /// </summary>
        public Dictionary<string, CartConfirmationResult> PlaceOrder(CompleteOrderModel model, bool ignoreItemDeadline)
        {
            var results = new Dictionary<string, CartConfirmationResult>();
            foreach (var (result, lines) in Confirm())
            {
                if (result.Reason == null || ignoreItemDeadline)
                {
                    var order = new ShopOrder
                    {
                        Id = Orders.Select(o => o.Id).DefaultIfEmpty().Max() + 1,
                        Comment = model.Comment,
                        Date = result.DeliveryDate,
                        DeliveryMethodId = model.DeliveryMethodId,
                        Lines = lines.Select(l => new ShopOrderLine
                        {
                            ItemId = l.ItemId,
                            ItemNumber = l.Item.ItemNumber,
                            LinePrice = l.Quantity * l.UnitPrice,
                            Name = l.ItemName,
                            Pieces = l.Pieces,
                            Quantity = l.Quantity,
                            Unit = l.Unit,
                            UnitPrice = l.UnitPrice,
                            UnitWeight = l.UnitWeight
                        }).ToList(),
                        PaymentMethod = model.PaymentMethod,
                        Reference = model.Reference,
                        Status = OrderStatus.New
                    };
                    order.OrderNumber = order.Id.ToString(CultureInfo.InvariantCulture);
                    Orders.Add(order);
                    Cart.RemoveAll(lines.Contains);
                    result.OrderId = order.Id;
                }
                results[result.DeliveryDate.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture)] = result;
            }
            return results;
        }

        /// <summary>
        /// Adds (Add) or changes (Update) the item's entry on the list the model names, or on all
        /// lists when it names none.
        /// </summary>
        public IResult SaveMenuItem(ShopFavoritesBindingModel model)
        {
            if (model.Action == ItemAction.Unspecified)
            {
                return Results.BadRequest("No action given.");
            }
            var lists = Menus.Where(m => model.Id == null || m.Id == model.Id).ToList();
            if (model.Id != null && lists.Count == 0 || !Items.Exists(i => i.Id == model.ItemId))
            {
                return Results.NotFound();
            }
            foreach (var list in lists)
            {
                var entry = MenuItems.Find(e => e.Id == list.Id && e.ItemId == model.ItemId);
                if (entry == null && model.Action == ItemAction.Add)
                {
                    MenuItems.Add(entry = new ShopFavoritesBindingModel { Id = list.Id, ItemId = model.ItemId });
                }
                if (entry != null)
                {
                    entry.Unit = model.Unit;
                    entry.UnitWeight = model.UnitWeight;
                }
            }
            return Results.Ok();
        }

        /// <summary>
        /// The price of the item in the unit, or in its default unit when none is given.
        /// </summary>
        public ShopPrice Price(int itemId, string unit)
        {
            var item = Items.Find(i => i.Id == itemId);
            var found = item?.Units.Find(u => unit == null ? u.IsDefault : u.Unit == unit);
            return found == null ? null : new ShopPrice
            {
                ItemId = item.Id,
                ItemNumber = item.ItemNumber,
                Price = found.Price,
                Source = found.PriceSource,
                Unit = found.Unit,
                UnitWeight = found.Weight
            };
        }

        /// <summary>
        /// The user with the selected customer and, for a Sales role, the customers to pick from.
        /// </summary>
        public ShopUserInfo UserInfo()
        {
            var customer = Customers.Find(c => c.Id == User.CustomerId);
            User.Customer = customer;
            User.CustomerName = customer?.Name;
            User.CustomerNumber = customer?.AccountNumber;
            User.Customers = User.Roles.Contains("Sales") ? Customers : new List<ShopCustomer>();
            return User;
        }

        private static bool PastDeadline(CartLine line) => line.Deadline < DateTime.Now;

        private static string DeadlineMessage(CartLine line) => $"{line.ItemName} for {line.DeliveryDate:yyyy-MM-dd} was due by {line.Deadline:yyyy-MM-dd HH:mm}";
    }
}
