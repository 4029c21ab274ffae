/*
 * Turns an imported file's name and bytes into string key-value pairs.
 */
using System.Collections.Generic;

namespace RalleTro.WELTERIX.DocEngine
{
	public interface IAttachmentImportProvider
	{
		IEnumerable<KeyValuePair<string, string>> ImportFileData(string fileName, byte[] fileContent);
	}
}
