/*
 * Binds the "LayoutView:Applications" configuration section to UiApplicationData objects afresh on
 * each GetAll call, with nothing cached between calls.
 */
using System.Collections.Generic;
using Microsoft.Extensions.Configuration;

namespace Sysato.Module.LayoutView.WebConsole
{
    /// <summary>
    /// The applications listed in the configuration section "LayoutView:Applications".
    /// </summary>
    public class UiApplicationDataHolder : IUiApplicationDataHolder
    {
        private readonly IConfiguration _configuration;

        public UiApplicationDataHolder(IConfiguration configuration)
        {
            _configuration = configuration;
        }

        public IList<UiApplicationData> GetAll()
        {
            // ConfigurationBinder.Get returns null, not an empty list, when the section is absent.
            return _configuration.GetSection("LayoutView:Applications").Get<List<UiApplicationData>>();
        }
    }
}
