/*
 * Creates a printable image element of type T from a template control's printable geometry. It
 * takes either the control's own location or the dynamic location, depending on the dynamic data.
 * Every resulting NaN coordinate or size becomes 0, and the rotation is always reset.
 */
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.TemplateAbstraction;
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.TemplateModel;
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.WpfControls;
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.PrintableModel;
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage2.DynamicLocation;
using IPrintableGeometryInfo = RalleTro.WELTERIX.DocEngine.Transformation.PDF.TemplateAbstraction.IPrintableGeometryInfo;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage2.PDFControls
{
    using System.Windows;

    internal class PdfImageCreator<T> where T : Image, new()
    {
        public virtual T CreatePrintableElement(IExControl xamlControl, IElementDynamicLocationData dynamicLocationData)
        {
            var printableImage = new T();
            // The cast throws InvalidCastException if the control does not implement
            // IPrintableGeometryInfo.
            var printableControl = (IPrintableGeometryInfo)xamlControl;

            // dynamicLocationData must not be null. Its flag alone decides which location is used.
            var location = dynamicLocationData.ApplyDynamicLocation
                               ? dynamicLocationData.DynamicLocation
                               : printableControl.PrintableLocation;
            // Top is set to Y plus the height, not to Y itself. For example, Y 100 with height 40
            // gives Top 140.
            printableImage.Top = (float)(location.Y + printableControl.PrintableSize.Height);
            printableImage.Left = (float)location.X;
            printableImage.Height = (float)printableControl.PrintableSize.Height;
            printableImage.Width = (float)printableControl.PrintableSize.Width;

            // After the casts to float, a NaN in any field becomes 0, while infinities pass
            // through unchanged.
            printableImage.Top = float.IsNaN(printableImage.Top) ? 0 : printableImage.Top;
            printableImage.Left = float.IsNaN(printableImage.Left) ? 0 : printableImage.Left;
            printableImage.Height = float.IsNaN(printableImage.Height) ? 0 : printableImage.Height;
            printableImage.Width = float.IsNaN(printableImage.Width) ? 0 : printableImage.Width;
            printableImage.RotationDegree = 0;
            return printableImage;
        }
    }
}
