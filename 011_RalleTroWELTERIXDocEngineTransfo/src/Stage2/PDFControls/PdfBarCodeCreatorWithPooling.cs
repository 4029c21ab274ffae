/*
 * Wraps another barcode creator with a per-control cache. The barcode first built for a control is
 * reused while its position is static and its value is unchanged. Every other case gets a fresh
 * barcode from the wrapped creator.
 */
using iTextSharp.text;
using iTextSharp.text.pdf;
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.PrintableModel;
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.WpfControls;
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage3;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage2.PDFControls {
    class PdfBarCodeCreatorWithPooling : IPdfBarCodeCreator
    {
        private readonly IPdfBarCodeCreator _baseCreator;

        private readonly ObjectsStorage<System.Windows.Controls.Control, IEanBarCode> _storage = new ObjectsStorage<System.Windows.Controls.Control, IEanBarCode>();


        public PdfBarCodeCreatorWithPooling(IPdfBarCodeCreator baseCreator) {
            _baseCreator = baseCreator;
        }

        public IEanBarCode CreatePrintableElement(System.Windows.Controls.Control xamlControl, string barcodeValue, RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage2.DynamicLocation.IElementDynamicLocationData dynamicLocationData) {
            IEanBarCode result = null;
            
            // Dynamically placed barcodes bypass the cache entirely, because a cached barcode
            // keeps the position it was built with.
            if (!dynamicLocationData.ApplyDynamicLocation) {
                // A cached barcode is returned only for the value it was built with.
                result = _storage.GetObject(xamlControl);
                if (result == null) {
                    result = _baseCreator.CreatePrintableElement(xamlControl, barcodeValue, dynamicLocationData);
                    _storage.AddObject(xamlControl, result);
                } else if (!string.Equals(result.Value, barcodeValue)) {
                    result = null;
                }
            }
            
            return result ?? _baseCreator.CreatePrintableElement(xamlControl, barcodeValue, dynamicLocationData);
        }

    }
}
