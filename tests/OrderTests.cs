/*
 * Drives the cart, order, payment, invoice and packing slip calls of SelvevelShopClient against an
 * in-process server that StandIn starts for each test, so cart lines or orders changed in one test
 * never reach another. Each test follows one flow: it saves lines, reads them back, confirms and
 * places them, then reads the resulting order, or it pages through seeded orders, invoices and
 * packing slips. Deadline rules are exercised by mixing lines for today with lines three days
 * ahead and by setting ignoreItemDeadline.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Selvevel.Food.Shared.API.Input;
using Selvevel.Food.Shared.Models;
using Selvevel.Shared.Enums;
using Xunit;

namespace Selvevel.Food.Shop.Client.Tests
{
    /// <summary>
    /// The cart, order, payment, invoice and packing slip calls against the stand-in server.
    /// </summary>
    public class OrderTests
    {
        /// <summary>
        /// Three days from midnight today, so a deadline at 14:00 on the day before delivery lies
        /// at least a day and a half ahead whenever the tests run.
        /// </summary>
        private static readonly DateTime Soon = DateTime.Today.AddDays(3);

        private static CartLineModel Line(DateTime date, int itemId, string unit, decimal quantity) =>
            new CartLineModel { DeliveryDate = date, ItemId = itemId, Unit = unit, Quantity = quantity };

        [Fact]
        public async Task Cart()
        {
            await using var shop = await StandIn.StartAsync();
            var client = shop.Client;

            await client.SaveCartLinesAsync(new[] { Line(Soon, 101, "piece", 2), Line(Soon, 201, "box", 1) });
            var cart = (await client.GetCartAsync()).ToList();
            // The server fills in item number, unit price and VAT for each saved line, and the
            // lines come back in the order they were saved.
            Assert.Equal(new[] { ("B-101", 3.20m, Vat.Low), ("B-201", 4.80m, Vat.Low) }, cart.Select(l => (l.ItemNumber, l.UnitPrice, l.Vat)));
            // The deadline is 14:00 on the day before delivery, matching the Bakery category
            // deadline asserted in ShopTests.
            Assert.Equal(Soon.AddDays(-1).AddHours(14), cart[0].Deadline);

            // Lines are removed by the Id the server assigned, so the cart has to be read before
            // anything can be removed.
            await client.RemoveCartLinesAsync(new[] { cart[0].Id });
            Assert.Equal("Brown bun", (await client.GetCartAsync()).Single().ItemName);
            await client.EmptyCartAsync();
            Assert.Empty(await client.GetCartAsync());
        }

        [Fact]
        public async Task LinePastItsDeadlineIsTakenOnlyWhenIgnored()
        {
            await using var shop = await StandIn.StartAsync();
            var client = shop.Client;
            var late = new[] { Line(DateTime.Today, 101, "piece", 1) };

            // A line for today is past its deadline. The server refuses it, the refusal reaches
            // the caller as HttpRequestException, and the next assert shows nothing was stored.
            await Assert.ThrowsAsync<HttpRequestException>(() => client.SaveCartLinesAsync(late));
            Assert.Empty(await client.GetCartAsync());
            // With ignoreItemDeadline the same line is accepted, and the call returns the one
            // saved line.
            Assert.Single(await client.SaveCartLinesAsync(late, ignoreItemDeadline: true));
        }

        [Fact]
        public async Task ConfirmAndOrder()
        {
            await using var shop = await StandIn.StartAsync();
            var client = shop.Client;
            await client.SaveCartLinesAsync(new[] { Line(Soon, 101, "piece", 2), Line(Soon, 303, "kg", 1.5m) });
            // The positional true is ignoreItemDeadline, which these two lines for today need to
            // pass the deadline check.
            await client.SaveCartLinesAsync(new[] { Line(DateTime.Today, 102, "piece", 1), Line(DateTime.Today, 101, "piece", 1) }, true);

            var confirmed = (await client.ConfirmCartAsync(new ConfirmCartModel { DeliveryMethodId = 1 })).ToList();
            // Confirmation gives one group per delivery date, today first, and only the late group
            // for today carries a Reason.
            Assert.Equal(new[] { DateTime.Today, Soon }, confirmed.Select(c => c.Value.DeliveryDate));
            Assert.NotNull(confirmed[0].Value.Reason);
            Assert.Null(confirmed[1].Value.Reason);
            // 2 × 3.20 = 6.40 and 1.5 × 14.90 = 22.35, which add up to 28.75 for the Soon group.
            Assert.Equal(28.75m, confirmed[1].Value.Amount);

            var model = new CompleteOrderModel { DeliveryMethodId = 2, PaymentMethod = PaymentMethod.Online, Comment = "Back door", Reference = "PO-7" };
            var placed = await client.PlaceCompleteOrderAsync(model);
            var soonKey = Soon.ToString("yyyy-MM-dd");
            // Results are keyed by delivery date as yyyy-MM-dd. Without the flag, today's group
            // gets no OrderId and its two lines stay in the cart.
            Assert.Null(placed[DateTime.Today.ToString("yyyy-MM-dd")].OrderId);
            var order = await client.GetOrderAsync(placed[soonKey].OrderId.Value);
            Assert.Equal((Soon, 2, PaymentMethod.Online, "PO-7"), (order.Date, order.DeliveryMethodId.Value, order.PaymentMethod, order.Reference));
            Assert.Equal(new[] { 6.40m, 22.35m }, order.Lines.Select(l => l.LinePrice));
            Assert.Equal(2, (await client.GetCartAsync()).Count());

            // Placing again with the flag orders the remaining group for today, which empties the
            // cart.
            placed = await client.PlaceCompleteOrderAsync(model, ignoreItemDeadline: true);
            Assert.NotNull(placed.Single().Value.OrderId);
            Assert.Empty(await client.GetCartAsync());
        }

        [Fact]
        public async Task OrdersAndPayment()
        {
            await using var shop = await StandIn.StartAsync();
            var client = shop.Client;

            // Count reports both orders in the date range, while Value holds only the single order
            // of the first page, highest number first.
            var orders = await client.GetOrdersAsync(1, 1, new DateTime(2026, 11, 5), new DateTime(2026, 11, 9));
            Assert.Equal(2, orders.Count);
            Assert.Equal("5003", orders.Value.Single().OrderNumber);
            Assert.Equal("5002", (await client.GetOrdersAsync(2, 1, new DateTime(2026, 11, 5))).Value.Single().OrderNumber);
            Assert.Equal(OrderStatus.Delivered, (await client.GetOrderAsync(5001)).Status);

            // The return address has a query string, so it must travel escaped, and the test looks
            // for that escaped form inside the redirect.
            var payment = await client.CreatePaymentAsync(5001, new Uri("https://shop.test/paid?order=5001"));
            Assert.Equal((32.00m, PaymentTransactionStatus.Open), (payment.Amount, payment.Status));
            Assert.Contains(Uri.EscapeDataString("https://shop.test/paid?order=5001"), payment.PaymentRedirect);
            Assert.Equal(PaymentTransactionStatus.Open, (await client.CheckPaymentStatusAsync(5001)).Status);
        }

        [Fact]
        public async Task Invoices()
        {
            await using var shop = await StandIn.StartAsync();
            var client = shop.Client;

            // Count is the total of three invoices, while Value holds the two on the requested
            // page, highest number first.
            var invoices = await client.GetInvoicesAsync(1, 2);
            Assert.Equal(3, invoices.Count);
            Assert.Equal(new[] { "INV-2026-0043", "INV-2026-0042" }, invoices.Value.Select(i => i.InvoiceNumber));
            Assert.Equal(34.88m, (await client.GetInvoiceAsync(2)).Amount);
            // The returned object is disposed by using after its Content has been read as text.
            using var pdf = await client.GetInvoicePdfAsync(2);
            var text = await pdf.Content.ReadAsStringAsync();
            Assert.StartsWith("%PDF", text);
            Assert.Contains("INV-2026-0042", text);
            Assert.Contains("34.88", text);
        }

        [Fact]
        public async Task PackingSlips()
        {
            await using var shop = await StandIn.StartAsync();
            var client = shop.Client;

            var slips = await client.GetPackingSlipsAsync(1, 5);
            Assert.Equal(new[] { "PS-1002", "PS-1001" }, slips.Value.Select(s => s.PackingSlipNumber));
            // Without the third argument, orders inside the slips come with Lines null rather than
            // empty, and passing true fills them.
            Assert.All(slips.Value.SelectMany(s => s.Orders), o => Assert.Null(o.Lines));
            Assert.All((await client.GetPackingSlipsAsync(1, 5, true)).Value.SelectMany(s => s.Orders), o => Assert.NotEmpty(o.Lines));
            Assert.Equal(new[] { "5002", "5003" }, (await client.GetPackingSlipAsync(2)).Orders.Select(o => o.OrderNumber));

            // The PDF comes back as bytes, and decoding them as ASCII is enough to check the
            // header and the plain-text numbers inside.
            var text = Encoding.ASCII.GetString(await client.GeneratePackingSlipPdfAsync(2, default));
            Assert.StartsWith("%PDF", text);
            Assert.Contains("PS-1002", text);
            Assert.Contains("5003", text);
        }
    }
}
