/*
 * Generic key-to-object storage with separate lookup and insertion.
 */
namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF
{
    public interface IObjectsStorage<TKey, TObj>
    {
        TObj GetObject(TKey key);
        void AddObject(TKey key, TObj obj);
    }
 }
