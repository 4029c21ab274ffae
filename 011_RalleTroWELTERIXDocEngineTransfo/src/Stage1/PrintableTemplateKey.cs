/*
 * Identifies one state of a template's pages: the handle plus one PageKey per page name and text,
 * in the dictionary's enumeration order, which PermanentPrintableFormCache compares position by
 * position.
 */
using System.Collections.Generic;
using System.Linq;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage1
{
	internal class PrintableTemplateKey
	{
		public PrintableTemplateKey(string templateHandle, IDictionary<string, string> pages)
		{
			TemplateHandle = templateHandle;
			PageKeys = pages.Select(f => new PageKey(f.Key, f.Value)).ToArray();
		}

		public PageKey[] PageKeys
		{
			get;
			private set;
		}

		public string TemplateHandle
		{
			get;
			private set;
		}
	}
}
