/*
 * Updates an entity; contravariant, so base-type updaters accept derived entities.
 */
namespace TelnoNix.Dao.Base
{
    public interface IDaoUpdatable<in TEntity>
    {
        void Update(TEntity entity);
    }
}
