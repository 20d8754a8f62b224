/*
 * Deletes an entity; unlike the read interfaces, it doesn't extend IDao.
 */
namespace TelnoNix.Dao.Base
{
    public interface IDaoDeletable<in TEntity>
    {
        void Delete(TEntity entity);
    }
}
