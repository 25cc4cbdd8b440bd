/*
 * A page of one application, tied to a layout only by the number in LayoutId, with a sort position
 * and an enabled flag.
 */
namespace Sysato.Module.LayoutView.Domain
{
    public class UiPage : LayoutViewAggregateRoot
    {
        public long ApplicationId { get; set; }

        public string Name { get; set; }

        public string Title { get; set; }

        public long LayoutId { get; set; }

        public int SortIndex { get; set; }

        public bool IsEnabled { get; set; }
    }
}
