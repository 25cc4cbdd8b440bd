/*
 * A layout stored per application, with a name, a title, a data string and an enabled flag.
 */
namespace Sysato.Module.LayoutView.Domain
{
    public class UiLayout : LayoutViewAggregateRoot
    {
        public long ApplicationId { get; set; }

        public string Name { get; set; }

        public string Title { get; set; }

        public string Data { get; set; }

        public bool IsEnabled { get; set; }
    }
}
