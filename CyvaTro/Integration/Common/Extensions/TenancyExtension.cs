using Microsoft.EntityFrameworkCore;

namespace CyvaTro.Integration.Common.Extensions;

public static class TenancyExtension
{
    /// <summary>
    /// Passing false removes every global query filter on the set, not only the tenant one.
    /// </summary>
    public static IQueryable<TEntity> AsTenancy<TEntity>(this DbSet<TEntity> dbSet, bool isTenanted = true)
        where TEntity : class
    {
        // This is the default condition we just return the IQueryable as is
        if (isTenanted)
            return dbSet;

        // This is the special situation where A file or object can belong to multiple tenants
        // We ignore the query filter so all entities that implement IEntityTenanted get returned
        return dbSet.IgnoreQueryFilters();
    }
}
