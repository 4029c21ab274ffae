/*
 * Printable element carrying the barcode's encoded value as text.
 */
namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.PrintableModel
{
    public interface IBarCode : IPrintableElement
    {
        string Value { get; }
    }
}
