/*
 * Selects XAML page meta-info with a regex built per instance: PrintablePage_ followed by digits
 * and xaml when the prefix is null, otherwise the given prefix in its place, so the prefix Invoice
 * matches Invoice_3.xaml.
 */
using System.Text.RegularExpressions;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage1
{
	internal class PrintableFormService : PrintableFormServiceBase
	{
		private readonly Regex PrintablePagePatternRegex;

		public PrintableFormService(string customPatternPrefix)
		{
			PrintablePagePatternRegex = new Regex(
				customPatternPrefix == null
					? "PrintablePage_[\\d]{1,}.xaml$"
					: customPatternPrefix + "_[\\d]{1,}.xaml$");
		}

		protected override Regex PrintablePagePattern
		{
			get { return PrintablePagePatternRegex; }
		}
	}
}
