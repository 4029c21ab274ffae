/*
 * Returns a dictionary of untyped data built from any number of arguments.
 */
using System.Collections.Generic;

namespace RalleTro.WELTERIX.DocEngine
{
	public interface IDictionaryDataProvider
	{
		IDictionary<object, object> GetData(params object[] args);
	}
}
