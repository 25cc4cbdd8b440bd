/*
 * Supplies application choices for select lists by mapping each entry from the singleton
 * application holder to an id and title pair.
 */
using System.Collections.Generic;
using System.Linq;
using Sysato.SelectOptions;
using Moonlit;
using Moonlit.DependencyInjection;

namespace Sysato.Module.LayoutView.WebConsole.DataOptions
{
    [TypeAlias("AppApplicationDataOption")]
    public class AppApplicationDataOption : IDataOptionProvider, ITransientDependency
    {
        private readonly IUiApplicationDataHolder _applicationDataHolder;

        public AppApplicationDataOption(IUiApplicationDataHolder applicationDataHolder)
        {
            _applicationDataHolder = applicationDataHolder;
        }

        public List<DataOptionDto> GetData(string args)
        {
            // args is not used, so the list always covers every application the holder returns.
            return _applicationDataHolder.GetAll().Select(x => new DataOptionDto(x.Id, x.Title)).ToList();
        }
    }
}
