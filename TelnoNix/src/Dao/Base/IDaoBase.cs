namespace TelnoNix.Dao.Base
{
    /// <summary>
    /// Marks a data-access class; the typed contracts (IDao&lt;TEntity, TId&gt;, IDaoAll) extend it.
    /// </summary>
    public interface IDao
    {
    }
}
