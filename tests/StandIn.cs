/*
 * Runs the shop API in-process through Program.Build and gives each test a SelvevelShopClient
 * bound to that server, so every test has its own server state. Disposing the instance disposes
 * the app.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Selvevel.Food.Shop.ShopApi;

namespace Selvevel.Food.Shop.Client.Tests
{
    /// <summary>
    /// The stand-in shop API server started in-process on 127.0.0.1, with a client over it.
    /// </summary>
    public sealed class StandIn : IAsyncDisposable
    {
        private readonly WebApplication app;

        private StandIn(WebApplication app)
        {
            this.app = app;
            // The trailing slash makes relative request paths append to the base address instead
            // of replacing its last segment.
            Client = new SelvevelShopClient(new HttpClient { BaseAddress = new Uri(app.Urls.First() + "/") });
        }

        public SelvevelShopClient Client { get; }

        public static async Task<StandIn> StartAsync()
        {
            // Port 0 lets the system pick a free port, so tests running in parallel do not
            // collide. Construction waits until StartAsync has finished so that Urls holds the
            // address the server bound.
            var app = Program.Build(new[] { "--urls", "http://127.0.0.1:0", "--Logging:LogLevel:Default=Warning" });
            await app.StartAsync();
            return new StandIn(app);
        }

        public ValueTask DisposeAsync() => app.DisposeAsync();
    }
}
