using System;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;

namespace CalvoVio.Model.Repository
{
    /// <summary>
    /// Base of the repositories: one data context per repository instance, and the helpers the
    /// repositories call on it. Each write saves at once, so the identity of an added row is
    /// filled in when AddNew returns.
    /// </summary>
    public class BaseRepository<TEntity, TContext>
        where TEntity : class
        where TContext : DbContext, new()
    {
        protected TContext dataContext = new TContext();

        /// <summary>
        /// The first row that matches, or null.
        /// </summary>
        public TEntity GetBy(Expression<Func<TEntity, bool>> predicate)
        {
            return dataContext.Set<TEntity>().FirstOrDefault(predicate);
        }

        /// <summary>
        /// True when any row matches.
        /// </summary>
        public bool GetifAny(Expression<Func<TEntity, bool>> predicate)
        {
            return dataContext.Set<TEntity>().Any(predicate);
        }

        public void AddNew(TEntity entity)
        {
            dataContext.Set<TEntity>().Add(entity);
            dataContext.SaveChanges();
        }

        public void Update(TEntity entity)
        {
            dataContext.Entry(entity).State = EntityState.Modified;
            dataContext.SaveChanges();
        }

        public void Delete(TEntity entity)
        {
            dataContext.Set<TEntity>().Remove(entity);
            dataContext.SaveChanges();
        }
    }
}
