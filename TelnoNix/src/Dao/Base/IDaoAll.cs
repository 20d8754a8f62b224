/*
 * Returns all entities; covariance lets derived-entity DAOs pass as base.
 */
using System.Collections.Generic;

namespace TelnoNix.Dao.Base
{
    public interface IDaoAll<out TEntity> : IDao
    {
        IEnumerable<TEntity> GetAll();
    }
}
