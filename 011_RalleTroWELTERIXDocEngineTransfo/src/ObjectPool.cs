/*
 * Deduplicates reference objects: GetPooled returns the first instance stored under the argument's
 * hash code, so equal objects collapse into one shared instance. Nothing is ever removed, so the
 * pool keeps every stored object alive.
 */
using System;
using System.Collections.Generic;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF
{
    /// <summary>
    /// Объект, который хранит только уникальные экземпляры объекта
    /// </summary>
    internal class ObjectPool<T> where T : class
    {
        public T GetPooled(T obj)
        {
            if (obj == null)
            {
                throw new ArgumentNullException("obj");
            }

            var key = obj.GetHashCode();
            T v;
            if (_pool.TryGetValue(key, out v))
            {
                // Two unequal objects with the same hash cannot share one slot, so such a
                // collision throws instead of returning the wrong instance.
                if (!v.Equals(obj))
                {
                    throw new NotSupportedException("Пулинг объектов имеющий одинаковый хэш, но не равными по содержимому не поддерживается");
                }
                
                return v;
            }

            _pool[key] = obj;
            return obj;
        }

        private readonly IDictionary<int, T> _pool = new Dictionary<int, T>();
    }
}
