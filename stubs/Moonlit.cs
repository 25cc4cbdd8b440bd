// Stand-in for the framework's Moonlit, Moonlit.Data, Moonlit.DependencyInjection and
// Moonlit.AspNetCore.GraphQL.GqlDynamicFetch namespaces.
using System;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;

namespace Moonlit
{
    /// <summary>
    /// The name under which a type is looked up, such as a data option provider by its dropdown.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class TypeAliasAttribute : Attribute
    {
        public TypeAliasAttribute(string alias)
        {
            Alias = alias;
        }

        public string Alias { get; }
    }
}

namespace Moonlit.Data
{
    public interface IEntity<TKey>
    {
        TKey Id { get; }
    }

    public interface IUnitOfWork
    {
        Task CommitAsync();
    }

    public static class EntityQueryableExtensions
    {
        /// <summary>
        /// The entity with the given id, or null.
        /// </summary>
        public static T ById<T>(this IQueryable<T> queryable, long id) where T : IEntity<long>
        {
            return queryable.FirstOrDefault(x => x.Id == id);
        }
    }
}

namespace Moonlit.DependencyInjection
{
    public interface ITransientDependency
    {
    }

    public interface IScopedDependency
    {
    }

    public static class DependencyServiceCollectionExtensions
    {
        /// <summary>
        /// Registers each class of the assembly that carries a dependency marker under the other
        /// interfaces it implements, with the marker's lifetime.
        /// </summary>
        public static IServiceCollection AddDependencies(this IServiceCollection services, Assembly assembly)
        {
            var markers = new[] { typeof(ITransientDependency), typeof(IScopedDependency) };
            foreach (var type in assembly.GetTypes().Where(t => t.IsClass && !t.IsAbstract))
            {
                var interfaces = type.GetInterfaces();
                if (!interfaces.Intersect(markers).Any())
                {
                    continue;
                }
                var lifetime = interfaces.Contains(typeof(IScopedDependency))
                    ? ServiceLifetime.Scoped
                    : ServiceLifetime.Transient;
                foreach (var service in interfaces.Except(markers))
                {
                    services.Add(new ServiceDescriptor(service, type, lifetime));
                }
            }
            return services;
        }
    }
}

namespace Moonlit.AspNetCore.GraphQL.GqlDynamicFetch
{
    /// <summary>
    /// Applies one filter entry of a dynamic fetch; null means the entry is not handled here.
    /// </summary>
    public interface IGqlDynamicFetchFilter<T>
    {
        IQueryable<T> DoFilter(IQueryable<T> queryable, GqlDynamicFetchFilterEntry entry);
    }

    public record GqlDynamicFetchFilterEntry(string Name, string Value);
}
