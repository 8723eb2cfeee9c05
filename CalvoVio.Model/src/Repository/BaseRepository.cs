using System;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;
using CalvoVio.Model.Repository.Interface;

namespace CalvoVio.Model.Repository
{
    /// <summary>
    /// IBaseRepository over one data context per repository instance, which the repositories also
    /// query directly as dataContext. Each write saves at once, so the identity of an added row is
    /// filled in when AddNew returns.
    /// </summary>
    public class BaseRepository<TEntity, TContext> : IBaseRepository<TEntity, TContext>
        where TEntity : class
        where TContext : DbContext, new()
    {
        protected TContext dataContext = new TContext();

        public IQueryable<TEntity> GetAll()
        {
            return dataContext.Set<TEntity>();
        }

        /// <summary>
        /// The first row that matches, or null.
        /// </summary>
        public TEntity GetBy(Expression<Func<TEntity, bool>> filter)
        {
            return dataContext.Set<TEntity>().FirstOrDefault(filter);
        }

        public IQueryable<TEntity> GetByAll(Expression<Func<TEntity, bool>> filter)
        {
            return dataContext.Set<TEntity>().Where(filter);
        }

        /// <summary>
        /// True when any row matches.
        /// </summary>
        public bool GetifAny(Expression<Func<TEntity, bool>> filter)
        {
            return dataContext.Set<TEntity>().Any(filter);
        }

        public TEntity AddNew(TEntity entity)
        {
            dataContext.Set<TEntity>().Add(entity);
            dataContext.SaveChanges();
            return entity;
        }

        public TEntity Update(TEntity entity)
        {
            dataContext.Entry(entity).State = EntityState.Modified;
            dataContext.SaveChanges();
            return entity;
        }

        /// <summary>
        /// Marks the row deleted whether or not this context tracks it, then saves.
        /// </summary>
        public void Delete(TEntity entity)
        {
            dataContext.Entry(entity).State = EntityState.Deleted;
            dataContext.SaveChanges();
        }
    }
}
