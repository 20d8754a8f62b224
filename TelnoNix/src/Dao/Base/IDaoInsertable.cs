/*
 * Inserts an entity and returns a long; contravariant in entity type.
 */
namespace TelnoNix.Dao.Base
{
    public interface IDaoInsertable<in TEntity>
    {
        long Insert(TEntity entity);
    }
}
