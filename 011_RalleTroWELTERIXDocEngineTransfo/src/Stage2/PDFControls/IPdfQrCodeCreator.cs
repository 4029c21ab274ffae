/*
 * Contract for building a printable QR-code element from a XAML control, the text to encode and
 * location data.
 */
using System.Windows.Controls;
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.PrintableModel;
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage2.DynamicLocation;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage2.PDFControls
{
    interface IPdfQrCodeCreator
    {
        IQrCode CreatePrintableElement(Control xamlControl, string qrCodeValue, IElementDynamicLocationData dynamicLocationData);
    }
}
