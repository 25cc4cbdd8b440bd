/*
 * Drives layouts through the controller endpoints and checks every stored row after each step,
 * then checks which layouts the /uilayouts query entries select.
 */
using System.Linq;
using System.Net.Http.Json;
using System.Threading.Tasks;
using Sysato.Module.LayoutView.Domain;
using Xunit;

namespace Sysato.Module.LayoutView.WebConsole.Tests
{
    public class UiLayoutTests : HostTests
    {
        /// <summary>
        /// Projects a row to a tuple so that whole rows compare by value.
        /// </summary>
        private static object Fields(UiLayout x)
        {
            return (x.Id, x.ApplicationId, x.Title, x.Name, x.Data, x.IsEnabled);
        }

        [Fact]
        public async Task Layouts_are_created_edited_disabled_and_enabled()
        {
            // isEnabled is omitted, so the first layout is expected to be stored disabled.
            await PostOk("/UiLayout/Create", new { applicationId = 1, title = "T1", name = "n1", data = "d1" });
            await PostOk("/UiLayout/Create", new { applicationId = 2, title = "T2", name = "n2", data = "d2", isEnabled = true });
            // The second row is expected to stay unchanged through every later step, which shows
            // that each action touches only the row whose Id is in the route.
            var second = (2L, 2L, "T2", "n2", "d2", true);
            AssertStored<UiLayout>(Fields, (1L, 1L, "T1", "n1", "d1", false), second);

            // Edit is expected to replace every field, ApplicationId and IsEnabled included, while
            // keeping the Id.
            await PostOk("/UiLayout/Edit/1", new { applicationId = 2, title = "T1b", name = "n1b", data = "d1b", isEnabled = true });
            AssertStored<UiLayout>(Fields, (1L, 2L, "T1b", "n1b", "d1b", true), second);

            await PostOk("/UiLayout/Disable/1");
            AssertStored<UiLayout>(Fields, (1L, 2L, "T1b", "n1b", "d1b", false), second);

            await PostOk("/UiLayout/Enable/1");
            AssertStored<UiLayout>(Fields, (1L, 2L, "T1b", "n1b", "d1b", true), second);
        }

        [Fact]
        public async Task Layout_keyword_matches_name_or_title_and_unhandled_entries_are_left_unapplied()
        {
            // "ead" occurs only in the name "header" and "ott" only in the title "Bottom", so the
            // two hits show that both name and title are searched.
            await PostOk("/UiLayout/Create", new { applicationId = 1, title = "Main", name = "header", data = "d" });
            await PostOk("/UiLayout/Create", new { applicationId = 1, title = "Bottom", name = "footer", data = "d" });
            await PostOk("/UiLayout/Create", new { applicationId = 1, title = "Side", name = "aside", data = "d" });

            async Task<long[]> Ids(string query)
            {
                return (await Client().GetFromJsonAsync<UiLayout[]>("/uilayouts?" + query)).Select(x => x.Id).ToArray();
            }

            Assert.Equal(new[] { 1L }, await Ids("keyword=ead"));
            Assert.Equal(new[] { 2L }, await Ids("keyword=ott"));
            // No filter handles "unknown", so the endpoint leaves the query as it is and all three
            // layouts come back.
            Assert.Equal(new[] { 1L, 2L, 3L }, await Ids("unknown=ead"));
        }
    }
}
