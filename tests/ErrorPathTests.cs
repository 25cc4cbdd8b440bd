/*
 * Checks that refused requests store nothing: a form missing a required field gets 400 with that
 * field's message, and an action that the caller's permission claims don't cover gets 403.
 */
using System.Net;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text;
using System.Threading.Tasks;
using Sysato.Module.LayoutView.Domain;
using Microsoft.AspNetCore.Mvc;
using Xunit;

namespace Sysato.Module.LayoutView.WebConsole.Tests
{
    public class ErrorPathTests : HostTests
    {
        /// <summary>
        /// Reads all three tables, so a refused request can't leave a row in any of them.
        /// </summary>
        private void AssertNothingStored()
        {
            Assert.Empty(Stored<UiLayout>());
            Assert.Empty(Stored<UiPage>());
            Assert.Empty(Stored<UiPageWidget>());
        }

        /// <summary>
        /// Each row leaves out exactly one required field; the message is the required-select or
        /// required-input template filled with that field's display name.
        /// </summary>
        [Theory]
        [InlineData("/UiLayout/Create", "{\"title\":\"t\",\"name\":\"n\",\"data\":\"d\"}", "ApplicationId", "请选择应用ID")]
        [InlineData("/UiLayout/Create", "{\"applicationId\":1,\"name\":\"n\",\"data\":\"d\"}", "Title", "请输入标题")]
        [InlineData("/UiPage/Create", "{\"applicationId\":1,\"title\":\"t\",\"name\":\"n\"}", "LayoutId", "请选择布局")]
        [InlineData("/UiPageWidget/Create/1", "{\"widgetName\":\"text\",\"area\":\"top\"}", "SortIndex", "请输入排序")]
        public async Task A_form_missing_a_required_field_is_rejected_naming_it(string url, string body, string field, string message)
        {
            // The body is posted as raw JSON, so the omitted field is simply absent from the
            // request.
            var response = await Client().PostAsync(url, new StringContent(body, Encoding.UTF8, "application/json"));

            Assert.Equal(HttpStatusCode.BadRequest, response.StatusCode);
            Assert.Equal(new[] { message }, (await response.Content.ReadFromJsonAsync<ValidationProblemDetails>()).Errors[field]);
            AssertNothingStored();
        }

        [Fact]
        public async Task Actions_without_their_permission_are_refused()
        {
            // An empty X-Permissions header splits into no entries, giving a user with no
            // permission claims.
            Assert.Equal(HttpStatusCode.Forbidden,
                (await Post("/UiLayout/Create", new { applicationId = 1, title = "t", name = "n", data = "d" }, "")).StatusCode);
            AssertNothingStored();

            // The page is created with all permissions, so the refused requests below have a page
            // 1 to act on.
            await PostOk("/UiPage/Create", new { applicationId = 1, title = "t", name = "n", layoutId = 1, isEnabled = true });
            // Holding only the layout permission is refused both for creating a widget on page 1
            // and for disabling that page.
            Assert.Equal(HttpStatusCode.Forbidden,
                (await Post("/UiPageWidget/Create/1", new { widgetName = "text", area = "top", sortIndex = 1 }, "layoutview/layout/manage")).StatusCode);
            Assert.Equal(HttpStatusCode.Forbidden, (await Post("/UiPage/Disable/1", null, "layoutview/layout/manage")).StatusCode);
            Assert.Empty(Stored<UiPageWidget>());
            // The page is still enabled, so the refused Disable changed nothing.
            Assert.True(Assert.Single(Stored<UiPage>()).IsEnabled);
        }
    }
}
