/*
 * Builds one EAN barcode printable element from a WPF control and the barcode value, placed by its
 * dynamic location data.
 */
using System.Windows.Controls;
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.PrintableModel;
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage2.DynamicLocation;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage2.PDFControls
{
    public interface IPdfBarCodeCreator
    {
        IEanBarCode CreatePrintableElement(Control xamlControl, string barcodeValue, IElementDynamicLocationData dynamicLocationData);   
    }
}
