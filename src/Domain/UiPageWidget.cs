namespace Sysato.Module.LayoutView.Domain
{
    public class UiPageWidget : LayoutViewAggregateRoot
    {
        public long ApplicationId { get; set; }

        public long PageId { get; set; }

        public string WidgetName { get; set; }

        public string Area { get; set; }

        public int SortIndex { get; set; }

        public bool IsEnabled { get; set; }

        /// <summary>
        /// The widget's settings as the console posts them, stored unparsed.
        /// </summary>
        public string WidgetSettings { get; set; }
    }
}
