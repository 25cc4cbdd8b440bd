using Moonlit.Data;

namespace Sysato.Module.LayoutView.Domain
{
    /// <summary>
    /// Marks the types of the layout-view domain.
    /// </summary>
    public interface ILayoutViewDomain
    {
    }

    /// <summary>
    /// Base of the layout-view aggregates; the store assigns Id when a new one is saved.
    /// </summary>
    public abstract class LayoutViewAggregateRoot : IEntity<long>, ILayoutViewDomain
    {
        public long Id { get; set; }
    }
}
