/*
 * Pairs a page's control tree root, kept as object and later cast to DependencyObject, with the
 * key of its printable page.
 */
namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage1
{
	public class OldPrintableWpfPage
	{
		public OldPrintableWpfPage(object controlTreeRoot, string printablePageFile)
		{
			ControlTreeRoot = controlTreeRoot;
			PrintablePageFile = printablePageFile;
		}

		public object ControlTreeRoot { get; set; }

		public string PrintablePageFile { get; set; }
	}
}
