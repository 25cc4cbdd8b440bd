/*
 * Supplies layout choices for select lists, one id and title pair per stored layout.
 */
using System.Collections.Generic;
using System.Linq;
using Sysato.SelectOptions;
using Moonlit;
using Moonlit.DependencyInjection;

namespace Sysato.Module.LayoutView.WebConsole.DataOptions
{
    [TypeAlias("UiLayoutDataOption")]
    public class UiLayoutDataOption : IDataOptionProvider, ITransientDependency
    {
        private readonly ILayoutViewSearchDb _searchDb;

        public UiLayoutDataOption(ILayoutViewSearchDb searchDb)
        {
            _searchDb = searchDb;
        }

        public List<DataOptionDto> GetData(string args)
        {
            // The first ToList loads every layout entity before projecting in memory; args is
            // ignored and no enabled filter applies.
            return _searchDb.GetQuery<Domain.UiLayout>().ToList()
                .Select(x => new DataOptionDto(x.Id, x.Title)).ToList();
        }
    }
}
