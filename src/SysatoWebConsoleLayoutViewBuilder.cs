using System.Linq;
using Sysato.Module.LayoutView.WebConsole.Controllers;
using Microsoft.AspNetCore.Mvc.ApplicationModels;
using Microsoft.Extensions.DependencyInjection;

namespace Sysato.Module.LayoutView.WebConsole
{
    public interface ISysatoWebConsoleLayoutViewBuilder
    {
        /// <summary>
        /// Exposes the service collection so module registrations can add to it.
        /// </summary>
        IServiceCollection Services { get; }
    }

    public interface IUiApplicationDataHolder
    {
        System.Collections.Generic.IList<UiApplicationData> GetAll();
    }

    public interface ILayoutViewSearchDb
    {
        /// <summary>
        /// Read-side queries for any layout-view aggregate, used to fill the option lists.
        /// </summary>
        IQueryable<T> GetQuery<T>() where T : Domain.LayoutViewAggregateRoot;
    }

    public interface ILayoutViewRepository
    {
        /// <summary>
        /// The constraints limit Add and Query to layout-view aggregates with long keys.
        /// </summary>
        void Add<T>(T entity) where T : Domain.LayoutViewAggregateRoot, Moonlit.Data.IEntity<long>, Domain.ILayoutViewDomain;
        IQueryable<T> Query<T>() where T : Domain.LayoutViewAggregateRoot, Moonlit.Data.IEntity<long>, Domain.ILayoutViewDomain;
    }
}
