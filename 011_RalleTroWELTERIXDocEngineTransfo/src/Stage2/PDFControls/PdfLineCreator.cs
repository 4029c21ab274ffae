/*
 * Builds printable line elements either from a line control or from a raw point and size. Every
 * line gets a fixed 0.5 width and the default colour from GetColor(null).
 */
namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage2.PDFControls
{
    using System.Drawing;
    using System.Windows;

    using DynamicLocation;

    using PrintableModel;

    using WpfControls;

    using Line = WpfControls.Line;
    using Point = System.Windows.Point;
    using Size = System.Windows.Size;

    internal class PdfLineCreator : IPdfLineCreator
    {
        public ILine CreatePrintableElement(Line lineControl, IElementDynamicLocationData dynamicLocationData)
        {
            IPrintableGeometryInfo printableLineControl = lineControl;
            var applyDynamicLocation = dynamicLocationData.ApplyDynamicLocation;
            var location = applyDynamicLocation ? dynamicLocationData.DynamicLocation : printableLineControl.PrintableLocation;
            return CreatePrintableElement(location, printableLineControl.PrintableSize);
        }

        /// <summary>
        /// The size is an offset from start to end: location (10, 20) with size (100, 0) gives a
        /// horizontal line from (10, 20) to (110, 20). Left, Top, Width and Height stay 0, and the
        /// geometry lives in Start and End.
        /// </summary>
        public ILine CreatePrintableElement(Point location, Size size)
        {
            var line = new PrintableModel.Line
            {
                Border = BorderType.BOX,
                Start = new PointF((float)location.X, (float)location.Y),
                End = new PointF((float)(location.X + size.Width), (float)(location.Y + size.Height)),
                Height = 0,
                Width = 0,
                Left = 0,
                Top = 0,
                LineColor = TransformationHelper.GetColor(null),
                LineWidth = 0.5f,
            };
            return line;
        }
    }
}
