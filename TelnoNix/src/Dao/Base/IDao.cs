/*
 * Reads one entity by id; covariant entity, contravariant id types.
 */
namespace TelnoNix.Dao.Base
{
    public interface IDao<out TEntity, in TId> : IDao
    {
        TEntity Get(TId id);
    }
}
