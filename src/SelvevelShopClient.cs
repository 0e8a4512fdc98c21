/*
 * A typed client for the shop's HTTP API built on an injected HttpClient, with one public method
 * per endpoint grouped by area. Each public method builds a relative URI with its query string and
 * hands it to a GET, POST or DELETE helper. The helper creates the request message and passes it
 * to one shared send routine. That routine checks the status code, then looks at the requested
 * result type and returns a placeholder, the live response, or the body deserialized with the
 * shared JSON options. Every URI is relative, so the supplied HttpClient needs a BaseAddress to
 * resolve them.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading;
using System.Threading.Tasks;
using Selvevel.Food.Shared.API.Input;
using Selvevel.Food.Shared.API.Output;
using Selvevel.Food.Shared.Models;
using Selvevel.Food.Shop.Client.Converters;

namespace Selvevel.Food.Shop.Client
{
    public class SelvevelShopClient
    {
        /// <summary>
        /// The caller owns this client and this class never disposes it. Its BaseAddress is the
        /// root for every relative path below.
        /// </summary>
        private HttpClient HttpClient { get; }

        /// <summary>
        /// Used both to serialize POST bodies and to deserialize responses, so requests and
        /// responses share one naming policy and one set of converters.
        /// </summary>
        private JsonSerializerOptions JsonOptions { get; }

        public SelvevelShopClient(HttpClient httpClient)
        {
            HttpClient = httpClient ?? throw new ArgumentNullException(nameof(httpClient));
            // The camelCase policy shapes outgoing property names, and case-insensitive matching
            // lets response properties bind whatever their casing.
            JsonOptions = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = true,
                PropertyNamingPolicy = JsonNamingPolicy.CamelCase
            };
            // Enums are written and read as member names rather than numbers, and TimeSpans as
            // strings through the custom converter.
            JsonOptions.Converters.Add(new JsonStringEnumConverter());
            JsonOptions.Converters.Add(new JsonTimeSpanConverter());
        }

        #region Shopping Cart

        public Task<IEnumerable<ShopCart>> GetCartAsync(CancellationToken cancellationToken = default)
        {
            return MakeGetRequestAsync<IEnumerable<ShopCart>>(new Uri("cart", UriKind.Relative), cancellationToken);
        }

        public Task<IEnumerable<CartConfirmationItem>> ConfirmCartAsync(ConfirmCartModel model, CancellationToken cancellationToken = default)
        {
            return MakePostRequestAsync<IEnumerable<CartConfirmationItem>>(new Uri("cart/confirm", UriKind.Relative), model, cancellationToken);
        }

        public Task<Dictionary<string, CartConfirmationResult>> PlaceCompleteOrderAsync(CompleteOrderModel model, bool ignoreItemDeadline = false, CancellationToken cancellationToken = default)
        {
            // The bool goes in through ToString, so the default produces
            // cart/order?ignoreItemDeadline=False. The flag is always sent, never left out.
            return MakePostRequestAsync<Dictionary<string, CartConfirmationResult>>(new Uri($"cart/order?ignoreItemDeadline={ignoreItemDeadline}", UriKind.Relative), model, cancellationToken);
        }

        public Task<IEnumerable<ShopCart>> SaveCartLinesAsync(IEnumerable<CartLineModel> model, bool ignoreItemDeadline = false, CancellationToken cancellationToken = default)
        {
            // Same query flag as order placement. The response is a cart collection, read the same
            // way as in GetCartAsync.
            return MakePostRequestAsync<IEnumerable<ShopCart>>(new Uri($"cart?ignoreItemDeadline={ignoreItemDeadline}", UriKind.Relative), model, cancellationToken);
        }

        public async Task EmptyCartAsync(CancellationToken cancellationToken = default)
        {
            // Asking for EmptyResult makes the send routine skip the body, so only a success
            // status code matters.
            await MakeDeleteRequestAsync<EmptyResult>(new Uri("cart", UriKind.Relative), cancellationToken);
        }

        public async Task RemoveCartLinesAsync(Guid[] lines, CancellationToken cancellationToken = default)
        {
            if (lines == null)
            {
                throw new ArgumentNullException(nameof(lines));
            }
            // An empty array sends no request at all, because the server would get a bare query
            // string.
            if (lines.Length == 0)
            {
                return;
            }

            // Repeats the key for each line, so two GUIDs give id=first&id=second. The default
            // Guid format needs no escaping.
            var ids = string.Join("&", lines.Select(id => $"id={id}"));
            await MakeDeleteRequestAsync<EmptyResult>(new Uri($"cart/lines?{ids}", UriKind.Relative), cancellationToken);
        }

        #endregion

        #region Catalog

        public Task<IEnumerable<ShopCategory>> GetCategoriesAsync(CancellationToken cancellationToken = default)
        {
            return MakeGetRequestAsync<IEnumerable<ShopCategory>>(new Uri("catalog/categories", UriKind.Relative), cancellationToken);
        }

        public Task<IEnumerable<ShopItem>> GetItemsInCategoryAsync(int categoryId, int? start = default, int? take = default, CancellationToken cancellationToken = default)
        {
            var pagination = string.Empty;
            // With int? operands, default is null, so this only checks that both values are
            // present. Zero still counts: start 0 and take 20 give ?start=0&take=20. If only one
            // is given, the query string is left out.
            if (start != default && take != default)
            {
                pagination = $"?start={start}&take={take}";
            }
            return MakeGetRequestAsync<IEnumerable<ShopItem>>(new Uri($"catalog/categories/{categoryId}/items{pagination}", UriKind.Relative), cancellationToken);
        }

        public Task<IEnumerable<ShopItem>> GetItemsAsync(int[] itemIds, CancellationToken cancellationToken = default)
        {
            if (itemIds == null)
            {
                throw new ArgumentNullException(nameof(itemIds));
            }
            if (itemIds.Length == 0)
            {
                // Returns an already finished task with an empty sequence and sends no request.
                return Task.FromResult(Enumerable.Empty<ShopItem>());
            }

            // For example, ids 3 and 7 produce catalog/items?items=3&items=7.
            var ids = string.Join("&", itemIds.Select(id => $"items={id}"));
            return MakeGetRequestAsync<IEnumerable<ShopItem>>(new Uri($"catalog/items?{ids}", UriKind.Relative), cancellationToken);
        }

        public Task<IEnumerable<ShopItem>> SearchItemsAsync(string query, CancellationToken cancellationToken = default)
        {
            // Rejects both null and empty. The query is then percent-escaped so spaces and
            // ampersands stay inside the q value.
            if (string.IsNullOrEmpty(query))
            {
                throw new ArgumentNullException(nameof(query));
            }

            return MakeGetRequestAsync<IEnumerable<ShopItem>>(new Uri($"catalog/search?q={Uri.EscapeDataString(query)}", UriKind.Relative), cancellationToken);
        }

        #endregion

        #region Customers

        public Task<IEnumerable<ShopCustomer>> GetCustomersAsync(CancellationToken cancellationToken = default)
        {
            return MakeGetRequestAsync<IEnumerable<ShopCustomer>>(new Uri("customers", UriKind.Relative), cancellationToken);
        }

        public Task<IEnumerable<ShopPickup>> GetPickupLocationsAsync(CancellationToken cancellationToken = default)
        {
            return MakeGetRequestAsync<IEnumerable<ShopPickup>>(new Uri("customers/pick-up", UriKind.Relative), cancellationToken);
        }

        public Task<GeoLocation> GetAddressForZipCodeAsync(string zipCode, string number, string country = "NL", CancellationToken cancellationToken = default)
        {
            return MakeGetRequestAsync<GeoLocation>(new Uri($"customers/address?zipCode={zipCode}&number={number}&country={country}", UriKind.Relative), cancellationToken);
        }

        public Task SaveCustomerAsync(ShopCustomer customer, CancellationToken cancellationToken = default)
        {
            // The response body is ignored. Only a failing status surfaces, as an exception.
            return MakePostRequestAsync<EmptyResult>(new Uri("customers", UriKind.Relative), customer, cancellationToken);
        }

        public Task SubscribeNewsletterAsync(string emailAddress, CancellationToken cancellationToken = default)
        {
            // Subscribe and unsubscribe post the same model type to the same endpoint and differ
            // only in the bool constructor argument.
            return MakePostRequestAsync<EmptyResult>(new Uri("customers/newsletter", UriKind.Relative), new ShopNewsletterModel(emailAddress, true), cancellationToken);
        }

        public Task UnsubscribeNewsletterAsync(string emailAddress, CancellationToken cancellationToken = default)
        {
            return MakePostRequestAsync<EmptyResult>(new Uri("customers/newsletter", UriKind.Relative), new ShopNewsletterModel(emailAddress, false), cancellationToken);
        }

        #endregion

        #region Identity

        public async Task AssociateAsync(string token, CancellationToken cancellationToken = default)
        {
            if (string.IsNullOrEmpty(token))
            {
                throw new ArgumentNullException(nameof(token));
            }
            // The token is percent-escaped, and this is a GET whose body is discarded, so
            // completion means only that the status was successful.
            await MakeGetRequestAsync<EmptyResult>(new Uri($"identity/associate?token={Uri.EscapeDataString(token)}", UriKind.Relative), cancellationToken);
        }

        public Task<ShopUserInfo> GetUserInfoAsync(CancellationToken cancellationToken = default)
        {
            return MakeGetRequestAsync<ShopUserInfo>(new Uri("identity", UriKind.Relative), cancellationToken);
        }

        #endregion

        #region Invoices

        public Task<ShopResult<ShopInvoice>> GetInvoicesAsync(int page, int take, CancellationToken cancellationToken = default)
        {
            return MakeGetRequestAsync<ShopResult<ShopInvoice>>(new Uri($"invoices?page={page}&take={take}", UriKind.Relative), cancellationToken);
        }

        public Task<ShopInvoice> GetInvoiceAsync(int invoiceId, CancellationToken cancellationToken = default)
        {
            return MakeGetRequestAsync<ShopInvoice>(new Uri($"invoices/{invoiceId}", UriKind.Relative), cancellationToken);
        }

        public Task<HttpResponseMessage> GetInvoicePdfAsync(int invoiceId, CancellationToken cancellationToken = default)
        {
            // Asking for HttpResponseMessage makes the send routine return the response unread and
            // undisposed. The caller owns it and must dispose it after reading the PDF.
            return MakeGetRequestAsync<HttpResponseMessage>(new Uri($"invoices/{invoiceId}/pdf", UriKind.Relative), cancellationToken);
        }

        #endregion

        #region Menus

        public Task<IEnumerable<ShopFavorites>> GetMenusAsync(CancellationToken cancellationToken = default)
        {
            return MakeGetRequestAsync<IEnumerable<ShopFavorites>>(new Uri("favorites", UriKind.Relative), cancellationToken);
        }

        public Task<IEnumerable<ShopItem>> GetItemsInMenuAsync(int menuId, CancellationToken cancellationToken = default)
        {
            return MakeGetRequestAsync<IEnumerable<ShopItem>>(new Uri($"favorites/{menuId}/items", UriKind.Relative), cancellationToken);
        }

        public Task<ShopFavorites> SaveMenuAsync(ShopFavoritesModel model, CancellationToken cancellationToken = default)
        {
            // Unlike the other favorites writes, this returns a body, deserialized as the saved
            // ShopFavorites.
            return MakePostRequestAsync<ShopFavorites>(new Uri("favorites", UriKind.Relative), model, cancellationToken);
        }

        public async Task SaveItemOnMenuAsync(int menuId, ShopFavoritesBindingModel model, CancellationToken cancellationToken = default)
        {
            // The POST response body is ignored.
            await MakePostRequestAsync<EmptyResult>(new Uri($"favorites/{menuId}/items", UriKind.Relative), model, cancellationToken);
        }

        public async Task RemoveItemFromMenuAsync(int menuId, int id, CancellationToken cancellationToken = default)
        {
            // The removeByKey flag is hard-wired to true for every call.
            await MakeDeleteRequestAsync<EmptyResult>(new Uri($"favorites/{menuId}/items/{id}?removeByKey=true", UriKind.Relative), cancellationToken);
        }

        public async Task RemoveMenuAsync(int menuId, CancellationToken cancellationToken = default)
        {
            await MakeDeleteRequestAsync<EmptyResult>(new Uri($"favorites/{menuId}", UriKind.Relative), cancellationToken);
        }

        #endregion

        #region Orders

        public Task<ShopResult<ShopOrder>> GetOrdersAsync(int page, int take, DateTime? from = default, DateTime? to = default, CancellationToken cancellationToken = default)
        {
            // page and take are always sent, and the optional date bounds are appended only when
            // they have values.
            var query = $"orders?page={page}&take={take}";
            if (from.HasValue)
            {
                // The invariant culture and a fixed yyyy-MM-dd pattern keep the date format the
                // same on every machine. The time of day is dropped, so only the calendar day is
                // sent.
                query += $"&from={from.Value.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture)}";
            }
            if (to.HasValue)
            {
                query += $"&to={to.Value.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture)}";
            }

            return MakeGetRequestAsync<ShopResult<ShopOrder>>(new Uri(query, UriKind.Relative), cancellationToken);
        }

        public Task<ShopOrder> GetOrderAsync(int orderId, CancellationToken cancellationToken = default)
        {
            return MakeGetRequestAsync<ShopOrder>(new Uri($"orders/{orderId}", UriKind.Relative), cancellationToken);
        }

        public Task<ShopPayment> CheckPaymentStatusAsync(int orderId, CancellationToken cancellationToken = default)
        {
            return MakeGetRequestAsync<ShopPayment>(new Uri($"orders/{orderId}/payment", UriKind.Relative), cancellationToken);
        }

        public Task<ShopPayment> CreatePaymentAsync(int orderId, Uri redirectUri, CancellationToken cancellationToken = default)
        {
            if (redirectUri == null)
            {
                throw new ArgumentNullException(nameof(redirectUri));
            }
            // The redirect target is sent as its absolute form and URL-encoded, so its own slashes
            // and query stay inside this one parameter. A relative redirectUri makes AbsoluteUri
            // throw before any request. The call is a GET even though it creates a payment.
            return MakeGetRequestAsync<ShopPayment>(new Uri($"orders/{orderId}/payment/create?redirect={WebUtility.UrlEncode(redirectUri.AbsoluteUri)}", UriKind.Relative), cancellationToken);
        }

        #endregion

        #region Packing Slips

        /// <summary>
        /// Reads the body straight into bytes rather than through the JSON helpers.
        /// </summary>
        public async Task<byte[]> GeneratePackingSlipPdfAsync(int id, CancellationToken cancellationToken)
        {
            // This method skips the shared send routine. Both the request and the response are
            // disposed on return, which is fine because the bytes have already been copied out.
            using (var req = new HttpRequestMessage(HttpMethod.Get, new Uri($"packingslips/{id}/pdf", UriKind.Relative)))
            {
                using var resp = await HttpClient.SendAsync(req, cancellationToken).ConfigureAwait(false);
                // Throws HttpRequestException on a non-success status before any body is read.
                resp.EnsureSuccessStatusCode();

                return await resp.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
            }
        }

        public Task<ShopResult<ShopPackingSlip>> GetPackingSlipsAsync(int page, int take, bool expandOrderLines = default, CancellationToken cancellationToken = default)
        {
            // expandOrderLines is always sent, as True or False.
            return MakeGetRequestAsync<ShopResult<ShopPackingSlip>>(new Uri($"packingslips?page={page}&take={take}&expandOrderLines={expandOrderLines}", UriKind.Relative), cancellationToken);
        }

        public Task<ShopPackingSlip> GetPackingSlipAsync(int id, CancellationToken cancellationToken = default)
        {
            return MakeGetRequestAsync<ShopPackingSlip>(new Uri($"packingslips/{id}", UriKind.Relative), cancellationToken);
        }

        #endregion

        #region Prices

        public Task<IEnumerable<ShopItem>> GetInventoryAsync(int? start = default, int? take = default, PriceSource? source = default, CancellationToken cancellationToken = default)
        {
            var pagination = string.Empty;
            // Both start and take must be present for pagination. Unlike the category listing,
            // this uses HasValue directly.
            if (start.HasValue && take.HasValue)
            {
                pagination = $"?start={start}&take={take}";
            }
            if (source.HasValue)
            {
                // Picks the separator by whether a query has already started. start 0, take 10 and
                // a source give prices?start=0&take=10&source=Name, where Name is the enum member
                // name. A source alone gives prices?source=Name.
                pagination += !string.IsNullOrEmpty(pagination) ? "&" : "?";
                pagination += $"source={source}";
            }
            return MakeGetRequestAsync<IEnumerable<ShopItem>>(new Uri("prices" + pagination, UriKind.Relative), cancellationToken);
        }

        public Task<ShopPrice> GetInventoryRecordAsync(int itemId, string unit, CancellationToken cancellationToken = default)
        {
            // Also rejects whitespace-only units, which is stricter than the null-or-empty check
            // in SearchItemsAsync. The unit is inserted into the query as given.
            if (string.IsNullOrWhiteSpace(unit))
            {
                throw new ArgumentNullException(nameof(unit));
            }

            return MakeGetRequestAsync<ShopPrice>(new Uri($"prices/item?itemId={itemId}&unit={unit}", UriKind.Relative), cancellationToken);
        }

        public async Task<IEnumerable<ShopPrice>> GetInventoryAsync(IEnumerable<int> items, CancellationToken cancellationToken = default)
        {
            if (items == null)
            {
                throw new ArgumentNullException(nameof(items));
            }
            // Any() and the Select below each enumerate items, so a lazily produced sequence is
            // walked twice. An empty sequence returns without a request.
            if (!items.Any())
            {
                return Enumerable.Empty<ShopPrice>();
            }

            return await MakeGetRequestAsync<IEnumerable<ShopPrice>>(new Uri("prices/items?" + string.Join("&", items.Select(id => $"items={id}")), UriKind.Relative), cancellationToken).ConfigureAwait(false);
        }

        #endregion

        #region Webshop Routes

        public Task<IEnumerable<ContentComponent>> GetContentAsync(CancellationToken cancellationToken = default)
        {
            return MakeGetRequestAsync<IEnumerable<ContentComponent>>(new Uri("webshop/content", UriKind.Relative), cancellationToken);
        }

        public Task<IEnumerable<DeliveryMethod>> GetDeliveryMethodsAsync(CancellationToken cancellationToken = default)
        {
            return MakeGetRequestAsync<IEnumerable<DeliveryMethod>>(new Uri("webshop/delivery", UriKind.Relative), cancellationToken);
        }

        public Task<ShopPrivateFile> GetDownloadLinkAsync(string filePath, CancellationToken cancellationToken = default)
        {
            return MakeGetRequestAsync<ShopPrivateFile>(new Uri("webshop/files?file=" + Uri.EscapeDataString(filePath), UriKind.Relative), cancellationToken);
        }

        public Task<IEnumerable<ShopAttributeRecord>> GetSettingsAsync(CancellationToken cancellationToken = default)
        {
            return MakeGetRequestAsync<IEnumerable<ShopAttributeRecord>>(new Uri("webshop/settings", UriKind.Relative), cancellationToken);
        }

        public Task SendContactAsync(ShopContact model, CancellationToken cancellationToken = default)
        {
            return MakePostRequestAsync<EmptyResult>(new Uri("webshop/contact", UriKind.Relative), model, cancellationToken);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Sends the message, then decides how to produce TResult from its type. EmptyResult
        /// returns the shared placeholder without reading the body. HttpResponseMessage hands back
        /// the live response. Any other type is deserialized from the body text with JsonOptions.
        /// The class constraint is what allows the as casts below.
        /// </summary>
        private async Task<TResult> MakeRequestAsync<TResult>(HttpRequestMessage request, CancellationToken cancellationToken) where TResult : class
        {
            if (request == null)
            {
                throw new ArgumentNullException(nameof(request));
            }

            var response = await HttpClient.SendAsync(request, cancellationToken).ConfigureAwait(false);
            // A using declaration on null is allowed and just skips disposal. So the response is
            // disposed when this method exits, except when the caller asked for the response
            // itself.
            using var responseToDispose = typeof(TResult) == typeof(HttpResponseMessage) ? null : response;
            // Throws HttpRequestException for any non-2xx status, so callers never see an error
            // body.
            response.EnsureSuccessStatusCode();

            if (typeof(TResult) == typeof(EmptyResult))
            {
                // The cast always succeeds here, because TResult has just been shown to be
                // EmptyResult.
                return EmptyResult.Default as TResult;
            }
            if (typeof(TResult) == typeof(HttpResponseMessage))
            {
                return response as TResult;
            }

            var content = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
            // A literal null body deserializes to null, so callers may get null back. An empty
            // body throws JsonException.
            return JsonSerializer.Deserialize<TResult>(content, JsonOptions);
        }

        private async Task<TResult> MakeDeleteRequestAsync<TResult>(Uri requestUri, CancellationToken cancellationToken) where TResult : class
        {
            if (requestUri == null)
            {
                throw new ArgumentNullException(nameof(requestUri));
            }

            // The using wraps the await, so the request and its content stay alive until the send
            // has finished. Disposing them earlier would break the request in flight.
            using (var req = new HttpRequestMessage(HttpMethod.Delete, requestUri))
            {
                return await MakeRequestAsync<TResult>(req, cancellationToken).ConfigureAwait(false);
            }
        }

        private async Task<TResult> MakeGetRequestAsync<TResult>(Uri requestUri, CancellationToken cancellationToken) where TResult : class
        {
            if (requestUri == null)
            {
                throw new ArgumentNullException(nameof(requestUri));
            }

            using (var req = new HttpRequestMessage(HttpMethod.Get, requestUri))
            {
                return await MakeRequestAsync<TResult>(req, cancellationToken).ConfigureAwait(false);
            }
        }

        private async Task<TResult> MakePostRequestAsync<TResult>(Uri requestUri, object model, CancellationToken cancellationToken) where TResult : class
        {
            if (requestUri == null)
            {
                throw new ArgumentNullException(nameof(requestUri));
            }
            // A null body is rejected here, so public POST methods called with a null model throw
            // ArgumentNullException naming model.
            if (model == null)
            {
                throw new ArgumentNullException(nameof(model));
            }

            // Serializes the model with the shared options into a UTF-8 application/json body.
            // Disposing the request also disposes this content.
            using (var req = new HttpRequestMessage(HttpMethod.Post, requestUri) { Content = new StringContent(JsonSerializer.Serialize(model, JsonOptions), Encoding.UTF8, "application/json") })
            {
                return await MakeRequestAsync<TResult>(req, cancellationToken).ConfigureAwait(false);
            }
        }

        #endregion
    }

    /// <summary>
    /// Marker type that tells the send routine to ignore the response body. It is internal, so
    /// public methods that use it expose a plain Task or discard the value.
    /// </summary>
    internal class EmptyResult
    {
        /// <summary>
        /// One shared instance, returned for every body-less call.
        /// </summary>
        public static EmptyResult Default { get; } = new EmptyResult();
    }
}
