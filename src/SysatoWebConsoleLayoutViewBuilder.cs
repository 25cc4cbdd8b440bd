/*
 * Registers the layout view module in dependency injection: its controllers, one scoped
 * LayoutViewDbContext behind three interfaces, a singleton application holder and this assembly's
 * dependencies. The repository, search and unit-of-work interfaces all resolve to that one context
 * per scope, which is how a controller's entity edits reach its CommitAsync. The extension returns
 * a builder that only wraps the same service collection.
 */
using System;
using System.Linq;
using Sysato.Module.LayoutView.WebConsole.Controllers;
using Microsoft.AspNetCore.Mvc.ApplicationModels;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Moonlit.Data;
using Moonlit.DependencyInjection;

namespace Sysato.Module.LayoutView.WebConsole
{
    public interface ISysatoWebConsoleLayoutViewBuilder
    {
        IServiceCollection Services { get; }
    }

    public class SysatoWebConsoleLayoutViewBuilder : ISysatoWebConsoleLayoutViewBuilder
    {
        public SysatoWebConsoleLayoutViewBuilder(IServiceCollection services)
        {
            Services = services;
        }

        public IServiceCollection Services { get; }
    }

    public static class SysatoWebConsoleLayoutViewServiceCollectionExtensions
    {
        /// <summary>
        /// Adds the module's controllers, its store on the given database, the application holder
        /// and the data options and fetch filters.
        /// </summary>
        public static ISysatoWebConsoleLayoutViewBuilder AddSysatoWebConsoleLayoutView(this IServiceCollection services,
            Action<DbContextOptionsBuilder> optionsAction)
        {
            var assembly = typeof(UiLayoutController).Assembly;
            // Adds this assembly as an application part so MVC discovers the controllers defined
            // here.
            services.AddControllers().AddApplicationPart(assembly);
            services.AddDbContext<LayoutViewDbContext>(optionsAction);
            // Forwarding each interface to the registered context, instead of registering separate
            // implementations, keeps one change tracker per request across all three.
            services.AddScoped<ILayoutViewRepository>(sp => sp.GetRequiredService<LayoutViewDbContext>());
            services.AddScoped<ILayoutViewSearchDb>(sp => sp.GetRequiredService<LayoutViewDbContext>());
            services.AddScoped<IUnitOfWork>(sp => sp.GetRequiredService<LayoutViewDbContext>());
            // Singleton, so one holder instance serves every request and every transient
            // AppApplicationDataOption.
            services.AddSingleton<IUiApplicationDataHolder, UiApplicationDataHolder>();
            services.AddDependencies(assembly);
            return new SysatoWebConsoleLayoutViewBuilder(services);
        }
    }

    public interface IUiApplicationDataHolder
    {
        System.Collections.Generic.IList<UiApplicationData> GetAll();
    }

    public interface ILayoutViewSearchDb
    {
        IQueryable<T> GetQuery<T>() where T : Domain.LayoutViewAggregateRoot;
    }

    public interface ILayoutViewRepository
    {
        /// <summary>
        /// Both members require long-keyed layout view entities, which is what the controllers'
        /// ById(long) lookups rely on.
        /// </summary>
        void Add<T>(T entity) where T : Domain.LayoutViewAggregateRoot, Moonlit.Data.IEntity<long>, Domain.ILayoutViewDomain;
        IQueryable<T> Query<T>() where T : Domain.LayoutViewAggregateRoot, Moonlit.Data.IEntity<long>, Domain.ILayoutViewDomain;
    }
}
