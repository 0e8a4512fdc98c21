/*
 * Exercises the catalog, customer, newsletter, identity, menu, price and web-shop content calls of
 * SelvevelShopClient against a fresh StandIn server per test, whose seeded data supplies the
 * expected ids, names and prices. Tests that change data, such as customers, menus and the current
 * customer, read it back through the list calls to see that the change was kept. Several inputs
 * carry characters such as '&', '+', '/', '=' and spaces, so these tests also check that the
 * client escapes values placed in request addresses. The last test checks that server refusals
 * surface as HttpRequestException.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Selvevel.Food.Shared.Models;
using Xunit;

namespace Selvevel.Food.Shop.Client.Tests
{
    /// <summary>
    /// The catalog, customer, identity, menu, price and web-shop content calls against the stand-in server.
    /// </summary>
    public class ShopTests
    {
        [Fact]
        public async Task Catalog()
        {
            await using var shop = await StandIn.StartAsync();
            var client = shop.Client;

            var categories = (await client.GetCategoriesAsync()).ToList();
            var buns = categories.Single(c => c.Name == "Buns");
            // Categories arrive as a flat list whose parent link is an id, so Buns is tied to
            // Bakery by comparing ids.
            Assert.Equal(categories.Single(c => c.Name == "Bakery").Id, buns.ParentItemGroupId);
            // This 14:00 Bakery deadline is what puts cart line deadlines at 14:00 on the day
            // before delivery in OrderTests.
            Assert.Equal(new TimeSpan(14, 0, 0), categories.Single(c => c.Name == "Bakery").Deadline);

            // With its two extra arguments the call narrows category 1 to item 102 alone, while
            // the bare call returns both items.
            Assert.Equal(new[] { 102 }, (await client.GetItemsInCategoryAsync(1, 1, 1)).Select(i => i.Id));
            Assert.Equal(new[] { 101, 102 }, (await client.GetItemsInCategoryAsync(1)).Select(i => i.Id));
            // Items come back in ascending id order, whatever order the ids are requested in.
            Assert.Equal(new[] { 101, 303 }, (await client.GetItemsAsync(new[] { 303, 101 })).Select(i => i.Id));
            // Search ignores case, so BUN finds the item numbered B-201.
            var found = (await client.SearchItemsAsync("BUN")).Single();
            Assert.Equal("B-201", found.ItemNumber);
            // Allergens is a flags value, so one item can carry several of them combined with |.
            Assert.Equal(Allergens.Gluten | Allergens.Sesame, found.ItemAllergens);
            // The ampersand has to reach the server escaped for the whole term to match item 302.
            Assert.Equal(302, (await client.SearchItemsAsync("fresh & creamy")).Single().Id);
        }

        [Fact]
        public async Task Customers()
        {
            await using var shop = await StandIn.StartAsync();
            var client = shop.Client;

            var customer = (await client.GetCustomersAsync()).First();
            // The existing customer keeps its Id, so saving updates it in place, while the new
            // customer has no Id and is appended at the end of the list.
            customer.Name = "Bakery De Korenaar BV";
            await client.SaveCustomerAsync(customer);
            await client.SaveCustomerAsync(new ShopCustomer { Name = "Cafe Noord" });

            Assert.Equal(new[] { "Bakery De Korenaar BV", "Hotel Zeezicht", "Cafe Noord" }, (await client.GetCustomersAsync()).Select(c => c.Name));
            Assert.Equal(2, (await client.GetPickupLocationsAsync()).Count());
            // The address is looked up by zip code together with a second value, and the seeded
            // data maps this pair to Haarlem.
            Assert.Equal("Haarlem", (await client.GetAddressForZipCodeAsync("2011RD", "2")).City);
        }

        [Fact]
        public async Task Newsletter()
        {
            await using var shop = await StandIn.StartAsync();
            var client = shop.Client;

            // The address is matched without regard to case: subscribing in capitals and
            // unsubscribing in lower case both reach customer 2.
            await client.SubscribeNewsletterAsync("KITCHEN@zeezicht.test");
            Assert.True((await client.GetCustomersAsync()).Single(c => c.Id == 2).Newsletter);

            await client.UnsubscribeNewsletterAsync("kitchen@zeezicht.test");
            Assert.False((await client.GetCustomersAsync()).Single(c => c.Id == 2).Newsletter);
        }

        [Fact]
        public async Task Identity()
        {
            await using var shop = await StandIn.StartAsync();
            var client = shop.Client;

            // Before association the user is tied to customer C1001 and can reach two customers.
            var user = await client.GetUserInfoAsync();
            Assert.Equal("C1001", user.CustomerNumber);
            Assert.Equal(2, user.Customers.Count());
            Assert.Equal(DayOfWeek.Monday, user.DeliveryDays.First().Day);

            // The token holds '+', '/' and '=', which the client must escape, and associating
            // switches the user's current customer to 2.
            await client.AssociateAsync("zeezicht+2026/Q==");
            user = await client.GetUserInfoAsync();
            Assert.Equal("Hotel Zeezicht", user.CustomerName);
            Assert.Equal(2, user.CustomerId);
        }

        [Fact]
        public async Task Menus()
        {
            await using var shop = await StandIn.StartAsync();
            var client = shop.Client;

            // SaveMenuAsync returns the stored menu, and the calls that follow need its Id.
            var menu = await client.SaveMenuAsync(new ShopFavoritesModel { Name = "Party" });
            await client.SaveItemOnMenuAsync(menu.Id, new ShopFavoritesBindingModel { Action = ItemAction.Add, Id = menu.Id, ItemId = 302, Unit = "kg" });
            // Items are kept in the order they were added, and this binding is accepted even
            // though it sets neither Id nor Unit.
            await client.SaveItemOnMenuAsync(menu.Id, new ShopFavoritesBindingModel { Action = ItemAction.Add, ItemId = 303 });
            Assert.Equal(new[] { "Weekdays", "Weekend", "Party" }, (await client.GetMenusAsync()).Select(m => m.Name));
            Assert.Equal(new[] { 302, 303 }, (await client.GetItemsInMenuAsync(menu.Id)).Select(i => i.Id));
            Assert.Equal(new[] { 101, 301, 303 }, (await client.GetItemsInMenuAsync(1)).Select(i => i.Id));

            await client.RemoveItemFromMenuAsync(menu.Id, 302);
            Assert.Equal(new[] { 303 }, (await client.GetItemsInMenuAsync(menu.Id)).Select(i => i.Id));
            await client.RemoveMenuAsync(menu.Id);
            // Removing the menu leaves only the two seeded menus.
            Assert.Equal(2, (await client.GetMenusAsync()).Count());
        }

        [Fact]
        public async Task Prices()
        {
            await using var shop = await StandIn.StartAsync();
            var client = shop.Client;

            // Filtering by PriceSource.Discount leaves only item 201.
            Assert.Equal(new[] { 201 }, (await client.GetInventoryAsync(source: PriceSource.Discount)).Select(i => i.Id));
            Assert.Equal(new[] { 102, 201 }, (await client.GetInventoryAsync(1, 2)).Select(i => i.Id));
            // A single record is requested by item id and unit, and it comes from the price list
            // with a UnitWeight of 0.25.
            var price = await client.GetInventoryRecordAsync(302, "piece");
            Assert.Equal((2.50m, PriceSource.PriceList, 0.25m), (price.Price, price.Source, price.UnitWeight));
            var prices = (await client.GetInventoryAsync(new[] { 302, 301 })).ToList();
            // One record comes back for each requested id, in the order the expected pairs list
            // them.
            Assert.Equal(new[] { ("kg", 9.50m), ("litre", 1.15m) }, prices.Select(p => (p.Unit, p.Price)));
        }

        [Fact]
        public async Task WebShopContent()
        {
            await using var shop = await StandIn.StartAsync();
            var client = shop.Client;

            Assert.Equal("home-banner", (await client.GetContentAsync()).First().Name);
            Assert.Equal(new[] { "Delivery", "Pick-up" }, (await client.GetDeliveryMethodsAsync()).Select(d => d.Name));
            // Targets are paths under /downloads, and StartsWith leaves room for anything the
            // server appends after the file path.
            Assert.StartsWith("/downloads/docs/price-list.pdf", (await client.GetDownloadLinkAsync("docs/price-list.pdf")).Target);
            // The path with a space and an ampersand has to be escaped to arrive whole, and the
            // server answers with a target under terms.pdf.
            Assert.StartsWith("/downloads/docs/terms.pdf", (await client.GetDownloadLinkAsync("docs/terms & conditions.pdf")).Target);
            Assert.Equal("EUR", (await client.GetSettingsAsync()).Single(s => s.Key == "Currency").Value);
            // Passes as long as the call returns without throwing.
            await client.SendContactAsync(new ShopContact { Email = "a@b.test", Name = "Ann", Message = "Hello" });
        }

        [Fact]
        public async Task ServerRefusalsReachTheCaller()
        {
            await using var shop = await StandIn.StartAsync();
            var client = shop.Client;

            // The server refuses each call below: a malformed email, a binding with no Action, a
            // unit that item 101 has no price for, an unknown document and an unknown token.
            await Assert.ThrowsAsync<HttpRequestException>(() => client.SendContactAsync(new ShopContact { Email = "not an address", Name = "Ann", Message = "Hi" }));
            await Assert.ThrowsAsync<HttpRequestException>(() => client.SaveItemOnMenuAsync(1, new ShopFavoritesBindingModel { Id = 1, ItemId = 101 }));
            await Assert.ThrowsAsync<HttpRequestException>(() => client.GetInventoryRecordAsync(101, "kg"));
            await Assert.ThrowsAsync<HttpRequestException>(() => client.GetDownloadLinkAsync("docs/unknown.pdf"));
            await Assert.ThrowsAsync<HttpRequestException>(() => client.AssociateAsync("no-such-token"));
        }
    }
}
