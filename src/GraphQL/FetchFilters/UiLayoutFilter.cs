/*
 * Narrows a layout query for dynamic fetches when the entry is named keyword, keeping layouts
 * whose Name or Title contains the value; for example, keyword side keeps Name left-sidebar. Any
 * other entry name returns null instead of the query.
 */
using System.Linq;
using Sysato.Module.LayoutView.Domain;
using Moonlit;
using Moonlit.AspNetCore.GraphQL.GqlDynamicFetch;
using Moonlit.DependencyInjection;

namespace Sysato.Module.LayoutView.WebConsole.GraphQL.FetchFilters
{
    public class UiLayoutFilter : IGqlDynamicFetchFilter<UiLayout>, IScopedDependency
    {
        public IQueryable<UiLayout> DoFilter(IQueryable<UiLayout> queryable, GqlDynamicFetchFilterEntry entry)
        {
            if (entry.Name == "keyword")
            {
                return queryable.Where(x => x.Name.Contains(entry.Value) ||
                                            x.Title.Contains(entry.Value));
            }

            return null;
        }
    }
}
