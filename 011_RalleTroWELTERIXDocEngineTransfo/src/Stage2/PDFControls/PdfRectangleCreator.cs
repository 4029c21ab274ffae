/*
 * Converts a rectangle control into printable rectangles, and also builds plain outlines and black
 * filled blocks from a point and size. CreatePrintableElement takes border, colour, width and
 * rotation from the control through TransformationHelper. It places the rectangle at the dynamic
 * location when that applies, else at the control's printable location. It returns one element, or
 * two when the control is filled. The other two methods take no control and set every field
 * themselves.
 */
namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage2.PDFControls
{
    using System.Collections.Generic;
    using System.Windows;

    using DynamicLocation;

    using PrintableModel;

    using WpfControls;

    using Rectangle = WpfControls.Rectangle;

    internal class PdfRectangleCreator : IPdfRectangleCreator
    {
        public IList<IPrintableElement> CreatePrintableElement(Rectangle element, IElementDynamicLocationData dynamicLocationData)
        {
            IPrintableGeometryInfo printableElement = element;
            var applyDynamicLocation = dynamicLocationData.ApplyDynamicLocation;
            var location = applyDynamicLocation ? dynamicLocationData.DynamicLocation : printableElement.PrintableLocation;
            // A capacity of 2 fits the rectangle plus the optional outline added below.
            var elements = new List<IPrintableElement>(2);
            var rectangleInfo = new PrintableModel.Rectangle();
            rectangleInfo.Border = TransformationHelper.GetBorder(element.BorderThickness);
            rectangleInfo.BorderColor = TransformationHelper.GetColor(element.BorderBrush);
            rectangleInfo.BorderWidth = TransformationHelper.GetBorderWidth(element.BorderThickness);
            rectangleInfo.RotationDegree = TransformationHelper.GetRotationDegree(element.RenderTransform);
            // SurroundColor is black here, while CreateBorder and CreateFilledRectangle use white.
            rectangleInfo.SurroundColor = System.Drawing.Color.Black;
            rectangleInfo.Top = (float)location.Y;
            rectangleInfo.Left = (float)location.X;
            rectangleInfo.Width = (float)printableElement.PrintableSize.Width;
            rectangleInfo.Height = (float)printableElement.PrintableSize.Height;

            elements.Add(rectangleInfo);

            var filled = element.Filled;
            // Filled is set after the rectangle is already in the list; it is the same object, so
            // the listed element carries the value.
            rectangleInfo.Filled = filled;

            if (filled)
            {
                // A filled rectangle gets a separate BOX border outline on top of it. The
                // outline reuses the rectangle's border width but uses the default colour from
                // GetColor(null).
                elements.Add(CreateBorder(location, printableElement.PrintableSize, BorderType.BOX, rectangleInfo.BorderWidth));
            }

            return elements;
        }

        /// <summary>
        /// Produces an outline of the given border type and width, with Filled false and rotation
        /// 0.
        /// </summary>
        public IPrintableElement CreateBorder(Point location, Size size, int borderType, float borderWidth)
        {
            var rectangleInfo = new PrintableModel.Rectangle
            {
                Border = borderType,
                BorderColor = TransformationHelper.GetColor(null),
                BorderWidth = borderWidth,
                Top = (float)location.Y,
                Left = (float)location.X,
                Width = (float)size.Width,
                Height = (float)size.Height,
                Filled = false,
                FillColor = System.Drawing.Color.White,
                RotationDegree = 0,
                SurroundColor = System.Drawing.Color.White
            };

            return rectangleInfo;
        }

        /// <summary>
        /// Produces a solid black block with no border, since both the border type and the width
        /// are 0.
        /// </summary>
        public IPrintableElement CreateFilledRectangle(Point location, Size size)
        {
            var rectangle = new PrintableModel.Rectangle
            {
                Border = 0,
                BorderColor = TransformationHelper.GetColor(null),
                BorderWidth = 0,
                Top = (float)location.Y,
                Left = (float)location.X,
                Width = (float)size.Width,
                Height = (float)size.Height,
                Filled = true,
                FillColor = System.Drawing.Color.Black,
                RotationDegree = 0,
                SurroundColor = System.Drawing.Color.White
            };
            return rectangle;
        }
    }
}
