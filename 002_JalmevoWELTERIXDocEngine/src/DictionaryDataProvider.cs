using System.Collections.Generic;
using RalleTro.WELTERIX.DocEngine;

namespace Jalmevo.WELTERIX.DocEngine
{
	/// <summary>
	/// Провайдер получения данных из словаря данных.
	/// </summary>
	public class DictionaryDataProvider : IDictionaryDataProvider
	{
		/// <summary>
		/// Stub: always returns a new empty dictionary whatever arguments are passed.
		/// </summary>
		public IDictionary<object, object> GetData(params object[] args)
		{
			return new Dictionary<object, object>();
		}
	}
}
