using System.Linq;
using System.Threading.Tasks;
using Sysato.Module.LayoutView.Domain;
using Microsoft.EntityFrameworkCore;
using Moonlit.Data;

namespace Sysato.Module.LayoutView.WebConsole
{
    /// <summary>
    /// The module's store: the repository and unit of work of the controllers, and the read side
    /// of the option lists.
    /// </summary>
    public class LayoutViewDbContext : DbContext, ILayoutViewRepository, ILayoutViewSearchDb, IUnitOfWork
    {
        public LayoutViewDbContext(DbContextOptions<LayoutViewDbContext> options) : base(options)
        {
        }

        public DbSet<UiLayout> UiLayouts { get; set; }

        public DbSet<UiPage> UiPages { get; set; }

        public DbSet<UiPageWidget> UiPageWidgets { get; set; }

        void ILayoutViewRepository.Add<T>(T entity)
        {
            Set<T>().Add(entity);
        }

        /// <summary>
        /// Tracked, so changes to what is queried are saved on commit.
        /// </summary>
        IQueryable<T> ILayoutViewRepository.Query<T>()
        {
            return Set<T>();
        }

        IQueryable<T> ILayoutViewSearchDb.GetQuery<T>()
        {
            return Set<T>().AsNoTracking();
        }

        Task IUnitOfWork.CommitAsync()
        {
            return SaveChangesAsync();
        }
    }
}
