// Example: the main flow of SelvevelShopClient against the shop API at the address given.
using System;
using System.Linq;
using System.Net.Http;
using Selvevel.Food.Shared.API.Input;
using Selvevel.Food.Shop.Client;
using Selvevel.Shared.Enums;

// The base address must end in exactly one slash so that relative request paths are appended to it
// instead of replacing its last segment; args[0] is required, and running without an argument
// throws IndexOutOfRangeException.
var http = new HttpClient { BaseAddress = new Uri(args[0].TrimEnd('/') + "/") };
var client = new SelvevelShopClient(http);

var user = await client.GetUserInfoAsync();
Console.WriteLine($"Signed in as {user.Email} for {user.CustomerName} ({user.CustomerNumber})");

var categories = (await client.GetCategoriesAsync()).ToList();
Console.WriteLine($"Categories: {string.Join(", ", categories.Select(c => c.Path))}");

// Lists the items of the first category only; with no categories the list index throws
// ArgumentOutOfRangeException.
var items = (await client.GetItemsInCategoryAsync(categories[0].Id)).ToList();
Console.WriteLine($"In {categories[0].Name}: {string.Join(", ", items.Select(i => $"{i.ItemNumber} {i.Name}"))}");

var found = (await client.SearchItemsAsync("milk")).ToList();
Console.WriteLine($"Search 'milk': {string.Join(", ", found.Select(i => i.Name))}");

var date = DateTime.Today.AddDays(3);
// Both lines use their item's first unit and the same delivery date three days from today, so
// items and found must each hold at least one entry with at least one unit.
var cart = await client.SaveCartLinesAsync(new[]
{
    new CartLineModel { DeliveryDate = date, ItemId = items[0].Id, Unit = items[0].Units[0].Unit, Quantity = 2 },
    new CartLineModel { DeliveryDate = date, ItemId = found[0].Id, Unit = found[0].Units[0].Unit, Quantity = 6 }
});
foreach (var line in cart)
{
    Console.WriteLine($"Cart: {line.Quantity} {line.Unit} {line.ItemName} at {line.UnitPrice}, order by {line.Deadline}");
}

foreach (var confirmation in await client.ConfirmCartAsync(new ConfirmCartModel { DeliveryMethodId = 1 }))
{
    Console.WriteLine($"Confirmed {confirmation.Value.DeliveryDate:yyyy-MM-dd}: {confirmation.Value.Amount} {confirmation.Value.Reason}");
}

var placed = await client.PlaceCompleteOrderAsync(new CompleteOrderModel { DeliveryMethodId = 1, PaymentMethod = PaymentMethod.Online, Reference = "Example" });
var orderId = placed.Values.First().OrderId.Value;
Console.WriteLine($"Placed: {string.Join(", ", placed.Select(p => $"{p.Key} as order {p.Value.OrderId}"))}");

var orders = await client.GetOrdersAsync(1, 10);
Console.WriteLine($"Orders ({orders.Count}): {string.Join(", ", orders.Value.Select(o => $"{o.OrderNumber} {o.Date:yyyy-MM-dd} {o.Status}"))}");

var payment = await client.CreatePaymentAsync(orderId, new Uri("https://shop.test/thanks"));
Console.WriteLine($"Payment: {payment.Amount} {payment.Status}, pay at {payment.PaymentRedirect}");
Console.WriteLine($"Payment status: {(await client.CheckPaymentStatusAsync(orderId)).Status}");
