namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF
{
	/// <summary>
	/// Словарь, не сохраняющий добавляемые элементы.
	/// </summary>
	/// <typeparam name="TKey">Тип ключей.</typeparam>
	/// <typeparam name="TObj">Тип значений.</typeparam>
	/// <remarks>Методы AddObject() ничего не делают.</remarks>
	public class NullStorage<TKey, TObj> : IObjectsStorage<TKey, TObj>
	{
		/// <summary>
		/// Получает объект, связанный с указанным ключом из хранилища объектов.
		/// </summary>
		/// <param name="key">Ключ, для которого ищется значение.</param>
		/// <remarks>В данной реализации всегда возвращает значение по умолчанию.</remarks>
		public TObj GetObject(TKey key)
		{
			// Every lookup misses. default(TObj) is returned, which is null for reference types,
			// so callers must treat each object as absent.
			return default(TObj);
		}

		/// <summary>
		/// Добавляет объект в хранилище объектов.
		/// </summary>
		/// <param name="key">Ключ добавляемого объекта.</param>
		/// <param name="obj">Добавляемый объект.</param>
		/// <remarks>В данной реализации не делает ничего.</remarks>
		public void AddObject(TKey key, TObj obj)
		{
		}
	}
}
