/*
 * Generic repository contract over an entity type and an Entity Framework DbContext with a public
 * parameterless constructor; filters come as expression trees.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Data.Entity;

namespace CalvoVio.Model.Repository.Interface
{
    public interface IBaseRepository<TEntity, TContext>
        where TContext : DbContext, new()
    {
        /// <summary>
        /// IQueryable results let callers compose further before the query runs.
        /// </summary>
        IQueryable<TEntity> GetAll();
        TEntity GetBy(Expression<Func<TEntity, bool>> filter);
        IQueryable<TEntity> GetByAll(Expression<Func<TEntity, bool>> filter);
        TEntity AddNew(TEntity entity);
        TEntity Update(TEntity entity);
        bool GetifAny(Expression<Func<TEntity, bool>> filter);
        void Delete(TEntity entity);
    }
}
