// Stand-in for the shop API server that SelvevelShopClient calls, which is not part of this
// project: a small working replacement that keeps its state in memory, read from seed.json at
// start. Sign-in is one signed-in user from the seed; the payment provider never marks a payment
// paid; the PDFs are a plain stand-in for the renderer.
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Http.Json;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using Selvevel.Food.Shared.API.Input;
using Selvevel.Food.Shared.Models;
using Selvevel.Food.Shop.Client;
using Selvevel.Food.Shop.Client.Converters;

namespace Selvevel.Food.Shop.ShopApi
{
    public static class Program
    {
        public static void Main(string[] args) => Build(args).Run();

        /// <summary>
        /// The server with every route at the root and the state read from seed.json.
        /// </summary>
        public static WebApplication Build(string[] args)
        {
            var builder = WebApplication.CreateBuilder(args);
            builder.Services.ConfigureHttpJsonOptions(o =>
            {
                o.SerializerOptions.Converters.Add(new JsonStringEnumConverter());
                o.SerializerOptions.Converters.Add(new JsonTimeSpanConverter());
            });
            var app = builder.Build();
            var json = app.Services.GetRequiredService<IOptions<JsonOptions>>().Value.SerializerOptions;
            var shop = JsonSerializer.Deserialize<ShopState>(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "seed.json")), json);
            var api = app.MapGroup("").AddEndpointFilter(Validate);

            api.MapGet("cart", () => shop.Cart.Select(l => l.ToDto()));
            api.MapPost("cart", (List<CartLineModel> lines, bool ignoreItemDeadline) => shop.SaveCartLines(lines, ignoreItemDeadline));
            api.MapDelete("cart", () => shop.Cart.Clear());
            api.MapDelete("cart/lines", (Guid[] id) => shop.Cart.RemoveAll(l => id.Contains(l.Id)));
            api.MapPost("cart/confirm", (ConfirmCartModel model) => Found(shop.DeliveryMethods.Exists(d => d.Id == model.DeliveryMethodId)
                ? shop.Confirm().Select(c => new CartConfirmationItem { Key = Guid.NewGuid(), Value = c.Result })
                : null));
            api.MapPost("cart/order", (CompleteOrderModel model, bool ignoreItemDeadline) => Found(shop.DeliveryMethods.Exists(d => d.Id == model.DeliveryMethodId)
                ? shop.PlaceOrder(model, ignoreItemDeadline)
                : null));

            api.MapGet("catalog/categories", () => shop.Categories);
            api.MapGet("catalog/categories/{id}/items", (int id, int? start, int? take) => Found(shop.Categories.Exists(c => c.Id == id)
                ? Slice(shop.Items.Where(i => i.ItemGroupId == id), start, take)
                : null));
            api.MapGet("catalog/items", (int[] items) => shop.Items.Where(i => items.Contains(i.Id)));
            api.MapGet("catalog/search", (string q) => shop.Items.Where(i => new[] { i.Name, i.ItemNumber, i.Description }
                .Any(text => text != null && text.Contains(q, StringComparison.OrdinalIgnoreCase))));

            api.MapGet("customers", () => shop.Customers);
            api.MapPost("customers", (ShopCustomer customer) =>
            {
                var index = shop.Customers.FindIndex(c => c.Id == customer.Id);
                if (index < 0)
                {
                    customer.Id = shop.Customers.Max(c => c.Id) + 1;
                    shop.Customers.Add(customer);
                }
                else
                {
                    shop.Customers[index] = customer;
                }
            });
            api.MapGet("customers/pick-up", () => shop.PickupLocations);
            api.MapGet("customers/address", (string zipCode, string number, string country) =>
                Found(shop.Addresses.Find(a => a.ZipCode == zipCode && a.Number == number && a.Country == country)));
            api.MapPost("customers/newsletter", (ShopNewsletterModel model) =>
            {
                if (model.IsEnabled)
                {
                    shop.NewsletterSubscribers.Add(model.EmailAddress);
                }
                else
                {
                    shop.NewsletterSubscribers.Remove(model.EmailAddress);
                }
                foreach (var customer in shop.Customers.Where(c => string.Equals(c.Email, model.EmailAddress, StringComparison.OrdinalIgnoreCase)))
                {
                    customer.Newsletter = model.IsEnabled;
                }
            });

            api.MapGet("identity", () => shop.UserInfo());
            api.MapGet("identity/associate", (string token) => shop.AssociationTokens.TryGetValue(token, out var customerId)
                ? Results.Ok(shop.User.CustomerId = customerId)
                : Results.NotFound());

            api.MapGet("invoices", (int page, int take) => Page(shop.Invoices.OrderByDescending(i => i.Date), page, take));
            api.MapGet("invoices/{id}", (int id) => Found(shop.Invoices.Find(i => i.Id == id)));
            api.MapGet("invoices/{id}/pdf", (int id) => shop.Invoices.Find(i => i.Id == id) is ShopInvoice invoice
                ? Pdf($"Invoice {invoice.InvoiceNumber} of {invoice.Date:yyyy-MM-dd}, amount {invoice.Amount:0.00}")
                : Results.NotFound());

            api.MapGet("favorites", () => shop.Menus.Select(m => m.ToDto()));
            api.MapPost("favorites", (ShopFavoritesModel model) =>
            {
                var list = model.Id == null ? new FavoritesList { Id = shop.Menus.Select(m => m.Id).DefaultIfEmpty().Max() + 1 } : shop.Menus.Find(m => m.Id == model.Id);
                if (list == null)
                {
                    return Results.NotFound();
                }
                if (model.Id == null)
                {
                    shop.Menus.Add(list);
                }
                list.Name = model.Name;
                return Results.Ok(list.ToDto());
            });
            api.MapGet("favorites/{id}/items", (int id) => Found(shop.Menus.Exists(m => m.Id == id)
                ? shop.MenuItems.Where(e => e.Id == id).Select(e => shop.Items.Find(i => i.Id == e.ItemId))
                : null));
            api.MapPost("favorites/{id}/items", (int id, ShopFavoritesBindingModel model) => shop.SaveMenuItem(model));
            api.MapDelete("favorites/{id}/items/{key}", (int id, int key, bool removeByKey) =>
            {
                var entries = shop.MenuItems.Where(e => e.Id == id).ToList();
                var entry = removeByKey ? entries.Find(e => e.ItemId == key) : entries.ElementAtOrDefault(key);
                return Found(entry != null && shop.MenuItems.Remove(entry) ? entry : null);
            });
            api.MapDelete("favorites/{id}", (int id) =>
            {
                shop.MenuItems.RemoveAll(e => e.Id == id);
                return shop.Menus.RemoveAll(m => m.Id == id) > 0 ? Results.Ok() : Results.NotFound();
            });

            api.MapGet("orders", (int page, int take, DateTime? from, DateTime? to) => Page(shop.Orders
                .Where(o => (from == null || o.Date.Date >= from) && (to == null || o.Date.Date <= to))
                .OrderByDescending(o => o.Date).ThenByDescending(o => o.Id), page, take));
            api.MapGet("orders/{id}", (int id) => Found(shop.Orders.Find(o => o.Id == id)));
            api.MapGet("orders/{id}/payment", (int id) => Found(shop.Orders.Find(o => o.Id == id)?.Payment));
            api.MapGet("orders/{id}/payment/create", (int id, string redirect, HttpRequest request) =>
            {
                var order = shop.Orders.Find(o => o.Id == id);
                if (order != null)
                {
                    order.Payment = new ShopPayment
                    {
                        Amount = order.Lines.Sum(l => l.LinePrice),
                        PaymentRedirect = $"{request.Scheme}://{request.Host}/pay/{id}?redirect={Uri.EscapeDataString(redirect)}",
                        Status = PaymentTransactionStatus.Open
                    };
                }
                return Found(order?.Payment);
            });
            // The payment provider's page: it sends the buyer back and leaves the payment open.
            api.MapGet("pay/{id}", (int id, string redirect) => Results.Redirect(redirect));

            api.MapGet("packingslips", (int page, int take, bool expandOrderLines) =>
                Page(shop.PackingSlips.OrderByDescending(s => s.Date).Select(s => Slip(s, expandOrderLines)), page, take));
            api.MapGet("packingslips/{id}", (int id) => Found(shop.PackingSlips.Find(s => s.Id == id) is ShopPackingSlip slip ? Slip(slip, true) : null));
            api.MapGet("packingslips/{id}/pdf", (int id) => shop.PackingSlips.Find(s => s.Id == id) is ShopPackingSlip slip
                ? Pdf($"Packing slip {slip.PackingSlipNumber} of {slip.Date:yyyy-MM-dd}, orders {string.Join(", ", Slip(slip, true).Orders.Select(o => o.OrderNumber))}")
                : Results.NotFound());

            api.MapGet("prices", (int? start, int? take, PriceSource? source) =>
                Slice(shop.Items.Where(i => source == null || i.Units.Exists(u => u.PriceSource == source)), start, take));
            api.MapGet("prices/item", (int itemId, string unit) => Found(shop.Price(itemId, unit)));
            api.MapGet("prices/items", (int[] items) => items.Select(id => shop.Price(id, null)).Where(p => p != null));

            api.MapGet("webshop/content", () => shop.Content);
            api.MapGet("webshop/delivery", () => shop.DeliveryMethods);
            api.MapGet("webshop/settings", () => shop.Settings);
            api.MapGet("webshop/files", (string file) => Found(shop.PrivateFiles.TryGetValue(file, out var target) ? new ShopPrivateFile { Target = target } : null));
            api.MapPost("webshop/contact", (ShopContact model, ILogger<ShopState> log) =>
            {
                shop.ContactMessages.Add(model);
                log.LogInformation("Contact message from {Name} <{Email}>: {Message}", model.Name, model.Email, model.Message);
            });
            return app;

            // A packing slip with its orders, which carry their lines only when asked.
            ShopPackingSlip Slip(ShopPackingSlip slip, bool withLines) => new ShopPackingSlip
            {
                Date = slip.Date,
                Id = slip.Id,
                PackingSlipNumber = slip.PackingSlipNumber,
                Orders = shop.Orders.Where(o => o.PackingSlipId == slip.Id).Select(o => withLines ? o : WithoutLines(o)).ToList()
            };

            // A copy of the order without its lines, leaving the kept order as it is.
            ShopOrder WithoutLines(ShopOrder order)
            {
                var copy = JsonSerializer.Deserialize<ShopOrder>(JsonSerializer.Serialize(order, json), json);
                copy.Lines = null;
                return copy;
            }
        }

        /// <summary>
        /// Refuses a request whose models fail their DataAnnotations attributes.
        /// </summary>
        private static async ValueTask<object> Validate(EndpointFilterInvocationContext context, EndpointFilterDelegate next)
        {
            var models = context.Arguments.SelectMany(a => a as IEnumerable<object> ?? new[] { a })
                .Where(a => a?.GetType().Assembly == typeof(ShopCart).Assembly);
            foreach (var model in models)
            {
                var errors = new List<ValidationResult>();
                if (!Validator.TryValidateObject(model, new ValidationContext(model), errors, true))
                {
                    return Results.BadRequest(errors.Select(e => e.ErrorMessage));
                }
            }
            return await next(context);
        }

        private static IResult Found(object value) => value == null ? Results.NotFound() : Results.Ok(value);

        /// <summary>
        /// Paging by start and take, applied only when both are given.
        /// </summary>
        private static IEnumerable<T> Slice<T>(IEnumerable<T> all, int? start, int? take) =>
            start != null && take != null ? all.Skip(start.Value).Take(take.Value) : all;

        /// <summary>
        /// One page, counted from 1, with the count of all matches.
        /// </summary>
        private static ShopResult<T> Page<T>(IEnumerable<T> all, int page, int take) =>
            new ShopResult<T> { Count = all.Count(), Value = all.Skip((page - 1) * take).Take(take).ToList() };

        /// <summary>
        /// A one-page PDF with one line of text: the stand-in for the document renderer.
        /// </summary>
        private static IResult Pdf(string text)
        {
            var page = $"BT /F1 12 Tf 50 780 Td ({text}) Tj ET";
            var objects = new[]
            {
                "<</Type/Catalog/Pages 2 0 R>>",
                "<</Type/Pages/Kids[3 0 R]/Count 1>>",
                "<</Type/Page/Parent 2 0 R/MediaBox[0 0 595 842]/Contents 4 0 R/Resources<</Font<</F1 5 0 R>>>>>>",
                $"<</Length {page.Length}>>\nstream\n{page}\nendstream",
                "<</Type/Font/Subtype/Type1/BaseFont/Helvetica>>"
            };
            var pdf = new StringBuilder("%PDF-1.4\n");
            var offsets = objects.Select((o, i) =>
            {
                var offset = pdf.Length;
                pdf.Append($"{i + 1} 0 obj\n{o}\nendobj\n");
                return offset;
            }).ToList();
            var xref = pdf.Length;
            pdf.Append($"xref\n0 {objects.Length + 1}\n0000000000 65535 f \n");
            offsets.ForEach(offset => pdf.Append($"{offset:D10} 00000 n \n"));
            pdf.Append($"trailer\n<</Size {objects.Length + 1}/Root 1 0 R>>\nstartxref\n{xref}\n%%EOF\n");
            return Results.File(Encoding.ASCII.GetBytes(pdf.ToString()), "application/pdf");
        }
    }
}
