using System.Collections.Generic;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF
{
	/// <summary>
	/// Обертка над Dictionary для хранения распечатных элементов
	/// по CDataPath родительского контрола.
	/// </summary>
	/// <typeparam name="TKey">Тип ключа.</typeparam>
	/// <typeparam name="TObj">Тип значений.</typeparam>
	public class ObjectsStorage<TKey, TObj> : IObjectsStorage<TKey, TObj>
	{
		private IDictionary<TKey, TObj> _dictionary = new Dictionary<TKey, TObj>();
		/// <summary>
		/// Получает объект, связанный с указанным ключом из хранилища объектов.
		/// </summary>
		/// <param name="key">Ключ, для которого ищется значение.</param>
		/// <returns>Объект, связанный с указанным ключом или null, если значение объекта, соответствующее ключу, не обнаружено.</returns>
		public TObj GetObject(TKey key)
		{
			TObj obj;
			// A missing key gives default(TObj), so a stored null cannot be told apart from a
			// miss.
			return _dictionary.TryGetValue(key, out obj) ? obj : default(TObj);
		}
		/// <summary>
		/// Добавляет объект в хранилище объектов.
		/// </summary>
		/// <param name="key">Ключ добавляемого объекта.</param>
		/// <param name="obj">Добавляемый объект.</param>
		public void AddObject(TKey key, TObj obj)
		{
			// The indexer replaces an existing entry, so adding a key twice keeps the last object
			// instead of throwing.
			_dictionary[key] = obj;
		}
	}
}
