/*
 * Supplies widget choices for select lists from the widgets WidgetBuilder creates, not from the
 * database.
 */
using System.Collections.Generic;
using System.Linq;
using Sysato.AspNetCore.WebConsole.Widget;
using Sysato.SelectOptions;
using Moonlit;
using Moonlit.DependencyInjection;

namespace Sysato.Module.LayoutView.WebConsole.DataOptions
{
    [TypeAlias("UiWidgetDataOption")]
    public class UiWidgetDataOption : IDataOptionProvider, ITransientDependency
    {
        private readonly ILayoutViewSearchDb _searchDb;

        public UiWidgetDataOption(ILayoutViewSearchDb searchDb)
        {
            _searchDb = searchDb;
        }

        public List<DataOptionDto> GetData(string args)
        {
            // The option value is the widget Name, a string, which is what
            // UiPageWidgetCreateOrUpdateInput.WidgetName stores; args is ignored.
            return WidgetBuilder.CreateAll()
                .Select(x => new DataOptionDto(x.Name, x.Title)).ToList();
        }
    }
}
