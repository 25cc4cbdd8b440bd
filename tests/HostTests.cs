/*
 * Base of the integration tests: each test starts the example host on an emptied SQLite file named
 * after its class, and its requests carry permissions through the X-Permissions header, which the
 * host turns into claims. Stored reads rows straight from the store in a fresh scope, so the tests
 * check what was saved, not what a response said.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;
using Sysato.Module.LayoutView.Domain;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace Sysato.Module.LayoutView.WebConsole.Tests
{
    /// <summary>
    /// Runs the example host on a fresh SQLite file named after the test class.
    /// </summary>
    public abstract class HostTests : IDisposable
    {
        /// <summary>
        /// The two permissions granted by default, comma-separated as the host splits them.
        /// </summary>
        protected const string AllPermissions = "layoutview/layout/manage,layoutview/page/manage";

        private readonly WebApplicationFactory<Program> _factory;

        protected HostTests()
        {
            // One file per test class, so test classes that xUnit runs in parallel don't share a
            // database.
            var database = GetType().Name + ".db";
            // xUnit builds a new instance for each test, so every test starts from an empty
            // database; File.Delete does nothing when the file is absent.
            File.Delete(database);
            // Pooling=False stops SQLite from keeping the file open after the factory is disposed,
            // so the next test's delete can succeed.
            _factory = new WebApplicationFactory<Program>().WithWebHostBuilder(b =>
                b.UseSetting("ConnectionStrings:LayoutView", "Data Source=" + database + ";Pooling=False"));
        }

        protected HttpClient Client(string permissions = AllPermissions)
        {
            var client = _factory.CreateClient();
            client.DefaultRequestHeaders.Add("X-Permissions", permissions);
            return client;
        }

        protected Task<HttpResponseMessage> Post(string url, object body = null, string permissions = AllPermissions)
        {
            return Client(permissions).PostAsJsonAsync(url, body);
        }

        protected async Task PostOk(string url, object body = null)
        {
            Assert.Equal(HttpStatusCode.OK, (await Post(url, body)).StatusCode);
        }

        protected T[] Stored<T>() where T : LayoutViewAggregateRoot
        {
            using var scope = _factory.Services.CreateScope();
            // Ordered by Id, so rows line up with the order of the store-assigned keys.
            return scope.ServiceProvider.GetRequiredService<ILayoutViewSearchDb>().GetQuery<T>()
                .OrderBy(x => x.Id).ToArray();
        }

        /// <summary>
        /// The stored rows of T, in Id order, are the expected ones as projected by fields.
        /// </summary>
        protected void AssertStored<T>(Func<T, object> fields, params object[] expected) where T : LayoutViewAggregateRoot
        {
            // Assert.Equal compares element by element, so both the count and the order must
            // match.
            Assert.Equal(expected, Stored<T>().Select(fields));
        }

        public void Dispose()
        {
            _factory.Dispose();
        }
    }
}
