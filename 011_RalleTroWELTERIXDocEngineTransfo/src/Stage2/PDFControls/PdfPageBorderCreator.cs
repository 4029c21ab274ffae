/*
 * Builds printable page frames and four small filled squares for a page. Every position and size
 * starts as a numeric string that LengthUnitHelper converts to WPF pixels and then to PDF pixels.
 * The square positions and size are computed once per instance in field initializers, while the
 * frame geometry is converted on each call. Both kinds of shape are delegated to the injected
 * rectangle creator, and every public method returns a new list.
 */
using System.Collections.Generic;
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.PrintableModel;
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.WpfControls;
using Point = System.Windows.Point;
using Rectangle = iTextSharp.text.Rectangle;
using Size = System.Windows.Size;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage2.PDFControls {
    /// <summary>
    ///     Creates page frames and corner marker squares.
    /// </summary>
    internal class PdfPageBorderCreator {
        /// <summary>
        /// These strings feed the Point fields below. Each Point takes the ...Top value as its X
        /// argument and the ...Left value as its Y argument, so editing a ...Top string moves the X
        /// coordinate. Because the instance fields read these static fields at construction,
        /// changing them affects only instances created afterwards.
        /// </summary>
        private static string _ltRectangleTop = "0.8";
        private static string _ltRectangleLeft = "0.8";
        private static string _ltHorizontalRectangleTop = "0.8";
        private static string _ltHorizontalRectangleLeft = "24.2";
        private static string _rtRectangleTop = "4.1";
        private static string _rtRectangleLeft = "0.8";
        private static string _rtHorizontalRectangleTop = "19.8";
        private static string _rtHorizontalRectangleLeft = "0.8";
        private static string _lbRectangleTop = "0.8";
        private static string _lbRectangleLeft = "28.3";
        private static string _rbRectangleTop = "19.8";
        private static string _rbRectangleLeft = "28.3";
        private static string _rectangleSize = "0.5";

        /// <summary>
        /// The same width is used for both the outer frame and the inner frame.
        /// </summary>
        private float _borderWidth = 1f;

        /// <summary>
        /// Each location goes through the same two-step conversion, first from string to WPF pixels
        /// and then to PDF pixels.
        /// </summary>
        private Point ltRectangleLocation = new Point(
            LengthUnitHelper.WpfPixelsToPdfPixels(LengthUnitHelper.StringToWpfPixels(_ltRectangleTop)),
            LengthUnitHelper.WpfPixelsToPdfPixels(LengthUnitHelper.StringToWpfPixels(_ltRectangleLeft)));

        private Point ltHorizontalRectangleLocation = new Point(
            LengthUnitHelper.WpfPixelsToPdfPixels(LengthUnitHelper.StringToWpfPixels(_ltHorizontalRectangleTop)),
            LengthUnitHelper.WpfPixelsToPdfPixels(LengthUnitHelper.StringToWpfPixels(_ltHorizontalRectangleLeft)));

        private Point rtRectangleLocation = new Point(
            LengthUnitHelper.WpfPixelsToPdfPixels(LengthUnitHelper.StringToWpfPixels(_rtRectangleTop)),
            LengthUnitHelper.WpfPixelsToPdfPixels(LengthUnitHelper.StringToWpfPixels(_rtRectangleLeft)));

        private Point rtHorizontalRectangleLocation = new Point(
            LengthUnitHelper.WpfPixelsToPdfPixels(LengthUnitHelper.StringToWpfPixels(_rtHorizontalRectangleTop)),
            LengthUnitHelper.WpfPixelsToPdfPixels(LengthUnitHelper.StringToWpfPixels(_rtHorizontalRectangleLeft)));

        private Point lbRectangleLocation = new Point(
            LengthUnitHelper.WpfPixelsToPdfPixels(LengthUnitHelper.StringToWpfPixels(_lbRectangleTop)),
            LengthUnitHelper.WpfPixelsToPdfPixels(LengthUnitHelper.StringToWpfPixels(_lbRectangleLeft)));

        private Point rbRectangleLocation = new Point(
            LengthUnitHelper.WpfPixelsToPdfPixels(LengthUnitHelper.StringToWpfPixels(_rbRectangleTop)),
            LengthUnitHelper.WpfPixelsToPdfPixels(LengthUnitHelper.StringToWpfPixels(_rbRectangleLeft)));

        /// <summary>
        /// Width and height come from the same string, so the marker is square.
        /// </summary>
        private Size rectangleSize = new Size(
            LengthUnitHelper.WpfPixelsToPdfPixels(LengthUnitHelper.StringToWpfPixels(_rectangleSize)),
            LengthUnitHelper.WpfPixelsToPdfPixels(LengthUnitHelper.StringToWpfPixels(_rectangleSize)));

        private IPdfRectangleCreator PdfRectangleCreator { get; set; }

        public PdfPageBorderCreator(IPdfRectangleCreator pdfRectangleCreator) {
            PdfRectangleCreator = pdfRectangleCreator;
        }

        /// <summary>
        /// Returns the outer frame followed by a second, narrower frame.
        /// </summary>
        internal IList<IPrintableElement> CreateStandartPageDualBorder() {
            return CreateStandartPageBorder(true);
        }

        internal IList<IPrintableElement> CreateStandartPageBorder() {
            return CreateStandartPageBorder(false);
        }

        /// <summary>
        /// The outer frame is always added first. In the dual case, a second rectangle starts at
        /// the same location with the same height and differs only in width, so the two frames
        /// differ only by that width.
        /// </summary>
        private IList<IPrintableElement> CreateStandartPageBorder(bool dual) {
            IList<IPrintableElement> elements = new List<IPrintableElement>();

            var borderLocation = new Point(
                LengthUnitHelper.WpfPixelsToPdfPixels(LengthUnitHelper.StringToWpfPixels("0.8")),
                LengthUnitHelper.WpfPixelsToPdfPixels(LengthUnitHelper.StringToWpfPixels("0.8")));
            var borderSize = new Size(
                LengthUnitHelper.WpfPixelsToPdfPixels(LengthUnitHelper.StringToWpfPixels("19.5")),
                LengthUnitHelper.WpfPixelsToPdfPixels(LengthUnitHelper.StringToWpfPixels("28")));
            elements.Add(PdfRectangleCreator.CreateBorder(borderLocation, borderSize, Rectangle.BOX, _borderWidth));

            if (dual) {
                var innerBorderSize = new Size(
                    LengthUnitHelper.WpfPixelsToPdfPixels(LengthUnitHelper.StringToWpfPixels("18.6")),
                    LengthUnitHelper.WpfPixelsToPdfPixels(LengthUnitHelper.StringToWpfPixels("28")));
                elements.Add(PdfRectangleCreator.CreateBorder(borderLocation, innerBorderSize, Rectangle.BOX, _borderWidth));
            }

            return elements;
        }

        internal IList<IPrintableElement> CreateFourFilledRectangles() {
            IList<IPrintableElement> elements = new List<IPrintableElement>();
            // Elements are returned in array order: lt, rt, lb, rb.
            Point[] locations = { ltRectangleLocation, rtRectangleLocation, lbRectangleLocation, rbRectangleLocation };
            foreach (Point location in locations) {
                elements.Add(PdfRectangleCreator.CreateFilledRectangle(location, rectangleSize));
            }

            return elements;
        }

        internal IList<IPrintableElement> CreateFourFilledRectanglesHorizontal() {
            IList<IPrintableElement> elements = new List<IPrintableElement>();
            // Only the first two positions differ from the non-horizontal variant; the lb and rb
            // positions are shared.
            Point[] locations = { ltHorizontalRectangleLocation, rtHorizontalRectangleLocation, lbRectangleLocation, rbRectangleLocation };
            foreach (Point location in locations) {
                elements.Add(PdfRectangleCreator.CreateFilledRectangle(location, rectangleSize));
            }

            return elements;
        }
    }
}
