/*
 * Supplies page choices for select lists as id and title pairs, one per stored page.
 */
using System.Collections.Generic;
using System.Linq;
using Sysato.SelectOptions;
using Moonlit;
using Moonlit.DependencyInjection;

namespace Sysato.Module.LayoutView.WebConsole.DataOptions
{
    [TypeAlias("UiPageDataOption")]
    public class UiPageDataOption : IDataOptionProvider, ITransientDependency
    {
        private readonly ILayoutViewSearchDb _searchDb;

        public UiPageDataOption(ILayoutViewSearchDb searchDb)
        {
            _searchDb = searchDb;
        }

        public List<DataOptionDto> GetData(string args)
        {
            // args is ignored; the first ToList fetches all pages in full, and they are then
            // mapped to options.
            return _searchDb.GetQuery<Domain.UiPage>().ToList()
                .Select(x => new DataOptionDto(x.Id, x.Title)).ToList();
        }
    }
}
