/*
 * Follows one widget through its life on a page, checking the stored row after it is created,
 * edited, given settings, disabled and enabled.
 */
using System.Threading.Tasks;
using Sysato.Module.LayoutView.Domain;
using Xunit;

namespace Sysato.Module.LayoutView.WebConsole.Tests
{
    public class UiPageWidgetTests : HostTests
    {
        private static object Fields(UiPageWidget x)
        {
            return (x.Id, x.ApplicationId, x.PageId, x.WidgetName, x.Area, x.SortIndex, x.IsEnabled, x.WidgetSettings);
        }

        [Fact]
        public async Task Widgets_are_created_on_a_page_edited_set_disabled_and_enabled()
        {
            await PostOk("/UiPage/Create", new { applicationId = 1, title = "T1", name = "n1", layoutId = 1 });
            // Two pages are made so the widget goes on page 2, which keeps its PageId apart from
            // its own Id.
            await PostOk("/UiPage/Create", new { applicationId = 2, title = "T2", name = "n2", layoutId = 1 });

            await PostOk("/UiPageWidget/Create/2", new { widgetName = "text", area = "top", sortIndex = 1 });
            // ApplicationId 2 is taken from page 2, since the body has none, and WidgetSettings
            // stays null until Setting is called.
            AssertStored<UiPageWidget>(Fields, (1L, 2L, 2L, "text", "top", 1, false, (string)null));

            // Edit changes name, area, order and the flag, but keeps PageId, ApplicationId and the
            // settings.
            await PostOk("/UiPageWidget/Edit/1", new { widgetName = "image", area = "main", sortIndex = 5, isEnabled = true });
            AssertStored<UiPageWidget>(Fields, (1L, 2L, 2L, "image", "main", 5, true, (string)null));

            // The setting string is expected to be stored as is in WidgetSettings.
            await PostOk("/UiPageWidget/Setting/1", new { setting = "{\"src\":\"a.png\"}" });
            AssertStored<UiPageWidget>(Fields, (1L, 2L, 2L, "image", "main", 5, true, "{\"src\":\"a.png\"}"));

            // Disable and Enable flip only IsEnabled; the settings survive both.
            await PostOk("/UiPageWidget/Disable/1");
            AssertStored<UiPageWidget>(Fields, (1L, 2L, 2L, "image", "main", 5, false, "{\"src\":\"a.png\"}"));

            await PostOk("/UiPageWidget/Enable/1");
            AssertStored<UiPageWidget>(Fields, (1L, 2L, 2L, "image", "main", 5, true, "{\"src\":\"a.png\"}"));
        }
    }
}
