/*
 * Printable image element that also exposes the text its QR code encodes.
 */
namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.PrintableModel
{
    internal interface IQrCode : IImage
    {
        string Value
        {
            get;
        }
    }

}
