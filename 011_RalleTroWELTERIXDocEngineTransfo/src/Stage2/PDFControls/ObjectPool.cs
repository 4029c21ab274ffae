/*
 * Interns objects by hash code: the first instance seen for a hash is stored and returned for
 * every later equal object.
 */
using System;
using System.Collections.Generic;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage2.PDFControls
{
    internal class ObjectPool<T> where T : class
    {
        private readonly IDictionary<int, T> _pool = new Dictionary<int, T>();

        public T GetPooled(T obj)
        {
            if (obj == null)
            {
                throw new ArgumentNullException("obj");
            }

            int hashCode = obj.GetHashCode();

            T existingObject;
            if (_pool.TryGetValue(hashCode, out existingObject))
            {
                // Only one object is kept per hash, so an unequal object with the same hash cannot
                // be pooled and throws NotSupportedException.
                if (!existingObject.Equals(obj))
                {
                    throw new NotSupportedException("Пулинг объектов имеющий одинаковый хэш, но не равными по содержимому не поддерживается");
                }

                return existingObject;
            }

            _pool[hashCode] = obj;
            return obj;
        }
    }
}
