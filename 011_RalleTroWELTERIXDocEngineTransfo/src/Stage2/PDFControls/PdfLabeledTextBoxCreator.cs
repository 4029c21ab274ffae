/*
 * Turns a labeled text box control and its data string into a flat list of printable elements.
 * These are a label cell, a first text row to the right of the label, full-width rows below it,
 * and a line under every row. The top-left position comes from the dynamic location data when it
 * is applied, otherwise from the control's own printable location. TextHelper splits the text into
 * rows; when it returns a font, that font is registered through the font creator and used for
 * every text row, but not for the label.
 */
using System.Collections.Generic;
using System.Windows.Controls;
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.PrintableModel;
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage2.DynamicLocation;
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.WpfControls;
using Point = System.Windows.Point;
using Size = System.Windows.Size;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage2.PDFControls {
    /// <summary>
    ///     Creates printable elements for a text box with a label and several underlined rows.
    /// </summary>
    internal class PdfLabeledTextBoxCreator {
        private IPdfFontCreator PdfFontCreator { get; set; }

        private IPdfRectangleCreator PdfRectangleCreator { get; set; }

        private IPdfLineCreator PdfLineCreator { get; set; }

        private IPdfTextBoxCreator PdfTextBoxCreator { get; set; }

        public PdfLabeledTextBoxCreator(IPdfFontCreator pdfFontCreator, IPdfRectangleCreator pdfRectangleCreator, IPdfLineCreator pdfLineCreator, IPdfTextBoxCreator pdfTextBoxCreator) {
            PdfFontCreator = pdfFontCreator;
            PdfRectangleCreator = pdfRectangleCreator;
            PdfLineCreator = pdfLineCreator;
            PdfTextBoxCreator = pdfTextBoxCreator;
        }

        /// <summary>
        /// The cast requires a LabeledTextBox and throws InvalidCastException for any other
        /// control. Every row is PrintableSize.Height / RowCount high; for example, a height of 60
        /// with RowCount 3 gives rows 20 high.
        /// </summary>
        public IList<IPrintableElement> CreatePrintableElement(Control xamlControl, string data, IElementDynamicLocationData dynamicLocationData) {
            var elements = new List<IPrintableElement>();
            var labeledTextBox = (LabeledTextBox)xamlControl;
            DocEnginePrintableWpfControl printableControl = labeledTextBox;

            Point location = dynamicLocationData.ApplyDynamicLocation ? dynamicLocationData.DynamicLocation : printableControl.PrintableLocation;

            // Label
            var labelSize = new Size();
            // A zero label width is replaced by 0.0001, so the label text box still gets a nonzero
            // width.
            labelSize.Width = labeledTextBox.PrintableLabelWidth != 0d ? labeledTextBox.PrintableLabelWidth : 0.0001f;
            labelSize.Height = printableControl.PrintableSize.Height / labeledTextBox.RowCount;
            elements.AddRange(PdfTextBoxCreator.CreatePrintableElement(xamlControl, labeledTextBox.LabelText, location, labelSize, null));

            // First row of text, to the right of the label
            Point textLocation = location;
            // The first row starts where the label ends, so it is narrower than the rows below.
            textLocation.X += labeledTextBox.PrintableLabelWidth;
            var textSize = new Size();
            double textWidth = printableControl.PrintableSize.Width - labeledTextBox.PrintableLabelWidth;
            // Width 200 with label width 50 gives 150. When the label is as wide as the control or
            // wider, the width falls back to 0.01.
            textSize.Width = textWidth > 0d ? textWidth : 0.01f;
            textSize.Height = printableControl.PrintableSize.Height / labeledTextBox.RowCount;

            bool scaleText = labeledTextBox.ScaleText;
            Font font = PdfFontCreator.CreateFont(xamlControl);
            // Both the first-row width and the full width are passed, so row splitting can account
            // for the first row being shorter than the rest.
            DivideTextToRowsResult divideResult = TextHelper.DivideTextToRows(data, labeledTextBox.RowCount, (float)textSize.Width, (float)printableControl.PrintableSize.Width, font, scaleText);
            // The font is replaced only when the split result carries one.
            if (divideResult.Font != null) {
                font = PdfFontCreator.AddFont(divideResult.Font);
            }

            string[] rows = divideResult.Rows;
            // The first row's elements are kept apart so its underline can be appended to them.
            // They join the result only after the lower rows, so the output order is label, rows 2
            // to n, row 1 with its underline, then the other underlines.
            IList<IPrintableElement> firstRowElements = PdfTextBoxCreator.CreatePrintableElement(xamlControl, rows[0], textLocation, textSize, font);

            // Remaining rows span the whole width
            double rowHeight = printableControl.PrintableSize.Height / labeledTextBox.RowCount;
            for (int rowIndex = 1; rowIndex < labeledTextBox.RowCount; rowIndex++) {
                // Row rowIndex is placed rowHeight * rowIndex below the top; with rowHeight 20,
                // row 2 starts 40 lower. rows must hold at least RowCount entries.
                var rowLocation = new Point(location.X, location.Y + rowHeight * rowIndex);
                var rowSize = new Size(printableControl.PrintableSize.Width, rowHeight);
                elements.AddRange(PdfTextBoxCreator.CreatePrintableElement(xamlControl, rows[rowIndex], rowLocation, rowSize, font));
            }

            // Underline of the first row
            Point underlineLocation = textLocation;
            // The line sits 2 units below the first row's bottom, has zero height and spans only
            // the text width, not the label.
            underlineLocation.Y += textSize.Height + 2d;
            var underlineSize = new Size(textSize.Width, 0d);
            firstRowElements.Add(PdfLineCreator.CreatePrintableElement(underlineLocation, underlineSize));
            elements.AddRange(firstRowElements);

            // Underlines of the remaining rows
            for (int rowIndex = 1; rowIndex < labeledTextBox.RowCount; rowIndex++) {
                // Each line sits at the bottom of its own row plus 2; with rowHeight 20, row index
                // 1 gets Y + 42 and spans the full control width.
                var lineLocation = new Point(location.X, location.Y + rowHeight * (rowIndex + 1) + 2d);
                var lineSize = new Size(printableControl.PrintableSize.Width, 0d);
                elements.Add(PdfLineCreator.CreatePrintableElement(lineLocation, lineSize));
            }

            return elements;
        }
    }
}
