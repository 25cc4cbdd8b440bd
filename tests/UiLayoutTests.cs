using System.Linq;
using System.Threading.Tasks;
using Sysato.Module.LayoutView.Domain;
using Xunit;

namespace Sysato.Module.LayoutView.WebConsole.Tests
{
    public class UiLayoutTests : HostTests
    {
        private static object Fields(UiLayout x)
        {
            return (x.Id, x.ApplicationId, x.Title, x.Name, x.Data, x.IsEnabled);
        }

        [Fact]
        public async Task Layouts_are_created_edited_disabled_and_enabled()
        {
            await PostOk("/UiLayout/Create", new { applicationId = 1, title = "T1", name = "n1", data = "d1" });
            await PostOk("/UiLayout/Create", new { applicationId = 2, title = "T2", name = "n2", data = "d2", isEnabled = true });
            var second = (2L, 2L, "T2", "n2", "d2", true);
            Assert.Equal(new object[] { (1L, 1L, "T1", "n1", "d1", false), second }, Stored<UiLayout>().Select(Fields));

            await PostOk("/UiLayout/Edit/1", new { applicationId = 2, title = "T1b", name = "n1b", data = "d1b", isEnabled = true });
            Assert.Equal(new object[] { (1L, 2L, "T1b", "n1b", "d1b", true), second }, Stored<UiLayout>().Select(Fields));

            await PostOk("/UiLayout/Disable/1");
            Assert.Equal(new object[] { (1L, 2L, "T1b", "n1b", "d1b", false), second }, Stored<UiLayout>().Select(Fields));

            await PostOk("/UiLayout/Enable/1");
            Assert.Equal(new object[] { (1L, 2L, "T1b", "n1b", "d1b", true), second }, Stored<UiLayout>().Select(Fields));
        }
    }
}
