/*
 * Checks client behaviour that needs no server: the TimeSpan JSON converter's round trip, the
 * VAT-inclusive unit price, and argument checks that throw or return before any request goes out.
 * Each test builds its objects directly and uses no StandIn.
 */
using System;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;
using Selvevel.Food.Shop.Client;
using Selvevel.Food.Shop.Client.Converters;
using Xunit;

namespace Selvevel.Food.Shop.Client.Tests
{
    /// <summary>
    /// Rules of the library that need no server.
    /// </summary>
    public class ClientRulesTests
    {
        [Fact]
        public void TimeSpanConverterWritesAndReadsConstantFormat()
        {
            // The converter must be registered on the options used in both directions, so one hour
            // thirty minutes is written in the quoted constant form and parses back to the same
            // value.
            var options = new JsonSerializerOptions();
            options.Converters.Add(new JsonTimeSpanConverter());

            var json = JsonSerializer.Serialize(new TimeSpan(1, 30, 0), options);

            Assert.Equal("\"01:30:00\"", json);
            Assert.Equal(new TimeSpan(1, 30, 0), JsonSerializer.Deserialize<TimeSpan>(json, options));
        }

        [Fact]
        public void PriceInclVatAddsVatRoundedToThreeDecimals()
        {
            // 2.50 × 0.09 = 0.225, and 2.50 + 0.225 = 2.725, which already has three decimals.
            Assert.Equal(2.725m, new ShopItemUnit { Price = 2.50m, VatRate = 0.09m }.PriceInclVat);
        }

        [Fact]
        public async Task ArgumentChecksSendNoRequest()
        {
            // Without a BaseAddress any request would fail on its relative address.
            var client = new SelvevelShopClient(new HttpClient());

            // An empty string or one of only whitespace counts as missing and throws
            // ArgumentNullException.
            await Assert.ThrowsAsync<ArgumentNullException>(() => client.SearchItemsAsync(""));
            await Assert.ThrowsAsync<ArgumentNullException>(() => client.AssociateAsync(""));
            await Assert.ThrowsAsync<ArgumentNullException>(() => client.GetInventoryRecordAsync(1, " "));
            // Empty id lists complete, and the list calls give empty results, without reaching the
            // relative address that would fail.
            await client.RemoveCartLinesAsync(Array.Empty<Guid>());
            Assert.Empty(await client.GetItemsAsync(Array.Empty<int>()));
            Assert.Empty(await client.GetInventoryAsync(Array.Empty<int>()));
        }
    }
}
