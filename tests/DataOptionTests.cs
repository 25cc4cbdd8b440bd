/*
 * Checks that /dataoption returns each dropdown's options: the configured applications, the stored
 * layouts and pages, and the widgets found in the loaded assemblies.
 */
using System.Linq;
using System.Net.Http.Json;
using System.Text.Json;
using System.Threading.Tasks;
using Xunit;

namespace Sysato.Module.LayoutView.WebConsole.Tests
{
    public class DataOptionTests : HostTests
    {
        private async Task<string[]> Options(string alias)
        {
            var options = await Client().GetFromJsonAsync<JsonElement>("/dataoption/" + alias);
            // Each option becomes "value:text", read from the camel-cased JSON that the host
            // writes for DataOptionDto.
            return options.EnumerateArray().Select(x => x.GetProperty("value") + ":" + x.GetProperty("text")).ToArray();
        }

        [Fact]
        public async Task Dropdowns_list_applications_stored_rows_and_widgets()
        {
            await PostOk("/UiLayout/Create", new { applicationId = 1, title = "L1", name = "l1", data = "d" });
            await PostOk("/UiLayout/Create", new { applicationId = 1, title = "L2", name = "l2", data = "d", isEnabled = true });
            await PostOk("/UiPage/Create", new { applicationId = 1, title = "P1", name = "p1", layoutId = 1 });

            Assert.Equal(new[] { "1:门户", "2:管理后台" }, await Options("AppApplicationDataOption"));
            // Both layouts are listed even though L1 was created without isEnabled, so disabled
            // rows still appear in the dropdown.
            Assert.Equal(new[] { "1:L1", "2:L2" }, await Options("UiLayoutDataOption"));
            Assert.Equal(new[] { "1:P1" }, await Options("UiPageDataOption"));
            // The order in which widgets are discovered is not fixed, so the list is sorted before
            // comparing.
            Assert.Equal(new[] { "image:图片", "text:文本" }, (await Options("UiWidgetDataOption")).Order());
        }
    }
}
