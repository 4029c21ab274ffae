/*
 * The paper sizes for a page; A4 is the only one, so it is the zero value.
 */
namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.PrintableModel
{
    public enum PaperSize
    {
        A4
    }
}
