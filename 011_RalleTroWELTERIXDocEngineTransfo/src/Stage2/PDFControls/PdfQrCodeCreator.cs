/*
 * Builds a printable QR-code element from a XAML control. The control's printable geometry gives
 * the size, dynamic location data may replace its position, and the text is only stored. The
 * element makes its image from that text later, whenever the image is read.
 */
using System.Windows;
using System.Windows.Controls;
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.PrintableModel;
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage2.DynamicLocation;
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.WpfControls;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage2.PDFControls
{
    // Inside the namespace, so it wins over the RalleTro.WELTERIX.DocEngine.QrCode namespace.
    using QrCode = RalleTro.WELTERIX.DocEngine.Transformation.PDF.PrintableModel.QrCode;

    class PdfQrCodeCreator : IPdfQrCodeCreator
    {
        public IQrCode CreatePrintableElement(Control xamlControl, string qrCodeValue, IElementDynamicLocationData dynamicLocationData)
        {
            QrCode qrCode = new QrCode();

            // The control must implement IPrintableGeometryInfo, or this cast throws
            // InvalidCastException.
            IPrintableGeometryInfo imageGeometryInfo = (IPrintableGeometryInfo)xamlControl;

            // When dynamic location is enabled it replaces the control's own printable location,
            // but the size still comes from the control.
            Point location = dynamicLocationData.ApplyDynamicLocation ? dynamicLocationData.DynamicLocation :
                                                                        imageGeometryInfo.PrintableLocation;

            // "Top", "Bottom", "Left", "Right" are defined at iTextSharp as:
            // http://itextsupport.com/apidocs/itextsharp/5.x/index.html?com/itextpdf/text/Rectangle.html
            qrCode.Top = (float)(location.Y + imageGeometryInfo.PrintableSize.Height);
            qrCode.Left = (float)location.X;

            qrCode.Height = (float)imageGeometryInfo.PrintableSize.Height;
            qrCode.Width = (float)imageGeometryInfo.PrintableSize.Width;
            // NaN values become 0. Top is computed from Height first, so a NaN height makes both
            // Top and Height 0. For example, Y=100 and Height=50 give Top=150.
            qrCode.Top = float.IsNaN(qrCode.Top) ? 0 : qrCode.Top;
            qrCode.Left = float.IsNaN(qrCode.Left) ? 0 : qrCode.Left;
            qrCode.Height = float.IsNaN(qrCode.Height) ? 0 : qrCode.Height;
            qrCode.Width = float.IsNaN(qrCode.Width) ? 0 : qrCode.Width;
            // Rotation is always reset, and Value is kept as plain text.
            qrCode.RotationDegree = 0;
            qrCode.Value = qrCodeValue;
            
            return qrCode;
        }
    }
}
