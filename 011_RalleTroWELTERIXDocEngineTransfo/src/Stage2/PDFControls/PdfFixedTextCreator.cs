/*
 * Turns a fixed-cell text box control into printable model elements, one FixedTextBox per row of
 * cells. CreatePrintableElement splits the data into row strings according to the control's
 * alignment. It then picks either the dynamic location or the control's own printable location and
 * calls the protected CreateFixedTextBoxLine once per row. That method fills in cell size, font
 * and colours, and stacks the rows downwards through GetRowTop. The font comes from the injected
 * IPdfFontCreator, and CreateFixedTextBoxLine is virtual so a subclass can intercept each row.
 */
namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage2.PDFControls
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows;
    using System.Windows.Controls;

    using DynamicLocation;

    using PrintableModel;

    using WpfControls;

    using Font = PrintableModel.Font;
    using FixedTextBox = WpfControls.FixedTextBox;
    using Point = System.Windows.Point;

    internal class PdfFixedTextCreator : IPdfFixedTextCreator
    {
        private IPdfFontCreator PdfFontCreator { get; set; }

        public PdfFixedTextCreator(IPdfFontCreator pdfFontCreator)
        {
            this.PdfFontCreator = pdfFontCreator;
        }

        public virtual IList<IPrintableElement> CreatePrintableElement(Control xamlControl, string data, IElementDynamicLocationData dynamicLocationData)
        {
            var elements = new List<IPrintableElement>();

            // The cast throws InvalidCastException unless the control is a
            // WpfControls.FixedTextBox.
            var fixedTextBox = (FixedTextBox)xamlControl;
            var rowCount = fixedTextBox.RowCount;
            var columnCount = fixedTextBox.ColumnCount;
            var defaultCellCharacter = fixedTextBox.DefaultCellCharacter;
            string[] refinedData;
            // Only Left and Right alignment are handled; any other TextAlignment throws before any
            // element is built.
            switch (fixedTextBox.TextAlignment)
            {
                case AlignmentType.Right:
                {
                    refinedData = TextHelper.DivideTextToRowsRight(data, columnCount, rowCount, defaultCellCharacter);
                }

                    break;
                case AlignmentType.Left:
                {
                    refinedData = TextHelper.DivideTextToRowsLeft(data, columnCount, rowCount, defaultCellCharacter);
                }

                    break;
                default:
                    throw new ArgumentOutOfRangeException();
                }

            Point location;

            // Without a dynamic location the control must also implement IPrintableGeometryInfo,
            // or the cast below throws.
            if (dynamicLocationData.ApplyDynamicLocation)
            {
                location = dynamicLocationData.DynamicLocation;
            }
            else
            {
                var fixedTextBoxGeometryInfo = (IPrintableGeometryInfo)xamlControl;
                location = fixedTextBoxGeometryInfo.PrintableLocation;
            }

            // Reads refinedData[i] for every row from 0 to rowCount - 1, so the split text must
            // hold at least rowCount strings; a rowCount of 0 returns an empty list.
            for (int i = 0; i < rowCount; i++)
            {
                elements.Add(CreateFixedTextBoxLine(fixedTextBox, location, refinedData[i], i));
            }

            return elements;
        }

        protected virtual IFixedTextBox CreateFixedTextBoxLine(Control xamlControl, Point location, string data, int rowIndex)
        {
            var text = new PrintableModel.FixedTextBox
            {
                Border = BorderType.BOX,
                BorderColor = Color.Black,
                BorderWidth = 0,
                CellBorder = BorderType.BOX,
                CellBorderColor = TransformationHelper.GetColor(null),
            };

            SizeF cellSize = new SizeF();
            float cellGapHeight;

            // Controls that expose IFixedWpfControlInfo supply the printable cell size, vertical
            // gap and cell border width. Other controls fall back to the default cell size
            // converted from WPF to PDF pixels, with no gap and a 0.5 cell border.
            var fixedWpfControlInfo = xamlControl as IFixedWpfControlInfo;
            if (fixedWpfControlInfo != null)
            {
                cellSize.Width = (float)fixedWpfControlInfo.PrintableCellSize.Width;
                cellSize.Height = (float)fixedWpfControlInfo.PrintableCellSize.Height;
                cellGapHeight = (float)fixedWpfControlInfo.PrintableVerticalCellGap;
                text.CellBorderWidth = (float)fixedWpfControlInfo.PrintableBorderWidth;
            }
            else
            {
                cellSize.Height = (float)LengthUnitHelper.WpfPixelsToPdfPixels(FixedTextBox.DefaultCellSize.Height);
                cellSize.Width = (float)LengthUnitHelper.WpfPixelsToPdfPixels(FixedTextBox.DefaultCellSize.Width);
                cellGapHeight = 0;
                text.CellBorderWidth = 0.5f;
            }

            text.CellSize = cellSize;

            text.FillColor = Color.White;
            text.Filled = false;
            text.Font = PdfFontCreator.CreateFont(xamlControl);
            text.FontColor = TransformationHelper.GetColor(xamlControl.Foreground);
            // Height and Width are fixed at 10 whatever the cell size or row.
            text.Height = 10;
            text.Width = 10;
            // Every row shares the same Left; only Top moves, by one cell height plus one gap per
            // row.
            text.Top = GetRowTop((float)location.Y, cellSize.Height, rowIndex, cellGapHeight);
            text.Left = (float)location.X;
            text.Paddings = new RectangleF(0, 0, 0, 0);
            text.RotationDegree = 0;
            text.SurroundColor = Color.White;
            text.Text = data;
            text.TextAlignmentH = PrintableModel.TextAlignment.ALIGN_CENTER;
            text.TextAlignmentV = PrintableModel.TextAlignment.ALIGN_MIDDLE;
            return text;
        }

        /// <summary>
        /// Builds a single line at row 0, so its Top is exactly location.Y.
        /// </summary>
        public virtual IFixedTextBox CreateFixedTextBoxLine(Control xamlControl, string data, Point location)
        {
            return CreateFixedTextBoxLine(xamlControl, location, data, 0);
        }

        /// <summary>
        /// Example: elementTop 100, cell height 20, gap 2 and row 3 give 3*2 + 100 + 20*3 = 166.
        /// Row 0 always returns elementTop unchanged.
        /// </summary>
        private float GetRowTop(float elementTop, float cellSizeHeigth, int rowIndex, float verticalCellGap)
        {
            var gap = verticalCellGap * rowIndex;
            return gap + elementTop + (cellSizeHeigth * rowIndex);
        }
    }
}
