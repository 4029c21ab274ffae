/*
 * Selects JSON page meta-info: handles ending in PrintablePage_, one or more digits and json, such
 * as PrintablePage_12.json.
 */
using System.Text.RegularExpressions;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage1
{
	internal class PrintableFormJsonService : PrintableFormServiceBase
	{
		private static readonly Regex PrintablePagePatternRegex = new Regex("PrintablePage_[\\d]{1,}.json$");

		protected override Regex PrintablePagePattern
		{
			get { return PrintablePagePatternRegex; }
		}
	}
}
