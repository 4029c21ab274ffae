/*
 * Builds an EAN-8 or EAN-13 barcode for a WPF control. The position comes from either a dynamic
 * location or the control's printable geometry, and the font comes from the injected
 * IPdfFontCreator. Sizes and coordinates are copied without conversion, and any NaN is replaced by
 * zero.
 */
using iTextSharp.text;
using iTextSharp.text.pdf;
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.PrintableModel;
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage3;
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.WpfControls;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage2.PDFControls {
    /// <summary>
    /// Класс, создающий EAN-штрих-код для PDF из заданного Control
    /// </summary>
    internal class PdfBarCodeCreator : IPdfBarCodeCreator
    {
        private IPdfFontCreator PdfFontCreator { get; set; }

        public PdfBarCodeCreator(IPdfFontCreator pdfFontCreator) {
            this.PdfFontCreator = pdfFontCreator;
        }

        /// <summary>
        /// Создает EAN-штрих-код из заданного Control
        /// </summary>
        /// <param name="xamlControl">Control</param>
        /// <param name="barcodeValue">Значение штрих-кода</param>
        /// <returns>Объект EAN-штрих-код, или null, если длина значения не 8 и не 13</returns>
        public IEanBarCode CreatePrintableElement(System.Windows.Controls.Control xamlControl, string barcodeValue, RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage2.DynamicLocation.IElementDynamicLocationData dynamicLocationData) {
            // A null barcodeValue fails with NullReferenceException when its Length is read below.
            EanBarCode pdfBarCode = null;

            // Only values of 8 or 13 characters give a barcode; for any other length nothing is
            // drawn.
            switch (barcodeValue.Length) {
                case 8:
                    pdfBarCode = new Ean8BarCode();
                    break;
                case 13:
                    pdfBarCode = new Ean13BarCode();
                    break;
                default:
                    return null;
            }

            // The control must implement IPrintableGeometryInfo; otherwise this cast throws
            // InvalidCastException.
            var element = (IPrintableGeometryInfo)xamlControl;

            // When a dynamic location is applied, it replaces only the position; the size always
            // comes from PrintableSize.
            var location = dynamicLocationData.ApplyDynamicLocation ? dynamicLocationData.DynamicLocation : element.PrintableLocation;

            // Top is set to Y plus the height: for example, Y = 100 and a height of 40 give 140.
            pdfBarCode.Top = (float)(location.Y + element.PrintableSize.Height);
            pdfBarCode.Left = (float)(location.X);
            pdfBarCode.Height = (float)element.PrintableSize.Height;
            pdfBarCode.Width = (float)element.PrintableSize.Width;

			// Any coordinate or size that came out as NaN is stored as 0 instead.
			pdfBarCode.Top = float.IsNaN(pdfBarCode.Top) ? 0 : pdfBarCode.Top;
			pdfBarCode.Left = float.IsNaN(pdfBarCode.Left) ? 0 : pdfBarCode.Left;
			pdfBarCode.Height = float.IsNaN(pdfBarCode.Height) ? 0 : pdfBarCode.Height;
			pdfBarCode.Width = float.IsNaN(pdfBarCode.Width) ? 0 : pdfBarCode.Width;

			pdfBarCode.TextColor = System.Drawing.Color.Black;
            
            pdfBarCode.RotationDegree = 0.0f;
            pdfBarCode.Value = barcodeValue;

            pdfBarCode.AbsoluteSized = true;

            pdfBarCode.BarColor = System.Drawing.Color.Black;
            pdfBarCode.Font = this.PdfFontCreator.CreateFont(xamlControl);
            return pdfBarCode;
        }
    }
}
