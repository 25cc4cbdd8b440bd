/*
 * Creates, edits, disables and enables pages through the controller endpoints, checking every
 * stored row after each step.
 */
using System.Threading.Tasks;
using Sysato.Module.LayoutView.Domain;
using Xunit;

namespace Sysato.Module.LayoutView.WebConsole.Tests
{
    public class UiPageTests : HostTests
    {
        private static object Fields(UiPage x)
        {
            return (x.Id, x.ApplicationId, x.Title, x.Name, x.LayoutId, x.SortIndex, x.IsEnabled);
        }

        [Fact]
        public async Task Pages_are_created_edited_disabled_and_enabled()
        {
            // No layout is ever created here, so layoutId is accepted as a plain number without a
            // matching layout.
            await PostOk("/UiPage/Create", new { applicationId = 1, title = "T1", name = "n1", layoutId = 1, sortIndex = 1 });
            await PostOk("/UiPage/Create", new { applicationId = 2, title = "T2", name = "n2", layoutId = 2, sortIndex = 2, isEnabled = true });
            // The untouched second page shows that each action changes only page 1.
            var second = (2L, 2L, "T2", "n2", 2L, 2, true);
            AssertStored<UiPage>(Fields, (1L, 1L, "T1", "n1", 1L, 1, false), second);

            // Edit is expected to overwrite every field, LayoutId and SortIndex included.
            await PostOk("/UiPage/Edit/1", new { applicationId = 2, title = "T1b", name = "n1b", layoutId = 3, sortIndex = 4, isEnabled = true });
            AssertStored<UiPage>(Fields, (1L, 2L, "T1b", "n1b", 3L, 4, true), second);

            await PostOk("/UiPage/Disable/1");
            AssertStored<UiPage>(Fields, (1L, 2L, "T1b", "n1b", 3L, 4, false), second);

            await PostOk("/UiPage/Enable/1");
            AssertStored<UiPage>(Fields, (1L, 2L, "T1b", "n1b", 3L, 4, true), second);
        }
    }
}
