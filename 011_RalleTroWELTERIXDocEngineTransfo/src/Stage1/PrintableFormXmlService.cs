using System.Text.RegularExpressions;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage1
{
	internal class PrintableFormXmlService : PrintableFormServiceBase
	{
		/// <summary>
		/// Same rule as the JSON service but with the .xml ending. The regex is shared by all
		/// instances.
		/// </summary>
		private static readonly Regex PrintablePagePatternRegex = new Regex("PrintablePage_[\\d]{1,}.xml$");

		protected override Regex PrintablePagePattern
		{
			get { return PrintablePagePatternRegex; }
		}
	}
}
