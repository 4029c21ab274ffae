/*
 * Pairs the root of a parsed printable page's control tree with the name of the XAML meta-info it
 * came from.
 */
namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage1 {
    public class PrintableWpfPage {
        public PrintableWpfPage(object controlTreeRoot, string printablePageFile) {
            this.ControlTreeRoot = controlTreeRoot;
            this.PrintablePageFile = printablePageFile;
        }

        public object ControlTreeRoot { get; set; }

        public string PrintablePageFile { get; set; }
    }
}
