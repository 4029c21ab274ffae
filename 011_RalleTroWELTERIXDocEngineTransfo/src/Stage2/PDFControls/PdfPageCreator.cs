/*
 * Hands out a new, empty Page on every call and keeps no state.
 */
namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage2.PDFControls
{
    using PrintableModel;

    internal class PdfPageCreator
    {
        public Page CreatePrintableElement()
        {
            return new Page();
        }
    }
}
