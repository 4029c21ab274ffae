/*
 * Measures the minimum width and height a table cell needs for its content. It finds the cell's
 * first TextBox, or failing that its first StaticText, and gets its font and text: bound data via
 * DataExtractor for a text box, the literal value for static text. It optionally shrinks the font,
 * then passes the text and font to TextMeasurer. Cells with no measurable text report 0 for both
 * measurements.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.PrintableModel;
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage2.PDFControls;
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.WpfControls;
using TextBox = RalleTro.WELTERIX.DocEngine.Transformation.PDF.WpfControls.TextBox;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage2.TableDimensions
{
    internal class CellContentAnalyser
    {
        private readonly IPdfFontCreator _pdfFontCreator;
        /// <summary>
        /// Поиск значений и NSI
        /// </summary>
        private DataExtractor _dataExtractor;

        internal CellContentAnalyser(DataExtractor dataExtractor, IPdfFontCreator pdfFontCreator)
        {
            _pdfFontCreator = pdfFontCreator;
            _dataExtractor = dataExtractor;
        }

        /// <summary>
        /// Поиск значений и NSI
        /// </summary>
        private DataExtractor DataExtractor
        {
            get
            {
                return _dataExtractor;
            }
        }

        /// <summary>
        /// The minimum width is the width of the longest word in the text, as measured by
        /// TextMeasurer.
        /// </summary>
        internal double GetMinimalPossibleCellWidth(DocEngineWpfContainer cell, DataPath dataPath, double fontModificationValue)
        {
            string data;
            Font font;
            double controlWidth;
            GetFontAndData(cell, dataPath, out data, out font, out controlWidth, fontModificationValue);
            if (data == null || font == null)
            {
                return 0;
            }
            string longestWord;
            double minimalWidth = TextMeasurer.GetMaxWordWidth(data, font, out longestWord);

            return minimalWidth;
        }

        /// <summary>
        /// The height is the text box's vertical offset inside the cell plus the height of the
        /// wrapped text. The wrap width is the control width widened by cellWidthModificationValue.
        /// An offset of 2 and a text height of 30 give 32.
        /// </summary>
        internal double GetMinimalPossibleCellHeight(DocEngineWpfContainer cell, DataPath dataPath, double cellWidthModificationValue, double fontModificationValue)
        {
            string data;
            Font font;
            double controlWidth;
            GetFontAndData(cell, dataPath, out data, out font, out controlWidth, fontModificationValue);
            if (data == null || font == null)
            {
                return 0;
            }
            controlWidth += cellWidthModificationValue;
            double containerVerticalPosition = GetContainerVerticalPosition(cell);
            double textHeight = TextMeasurer.GetTextInBoxHeight(data, font, controlWidth);
            double minimalHeight = containerVerticalPosition + textHeight;
            return minimalHeight;
        }

        /// <summary>
        /// A missing text box or an unset location counts as offset 0, so static text cells always
        /// get 0.
        /// </summary>
        private double GetContainerVerticalPosition(DocEngineWpfContainer cell)
        {
            TextBox textBox = FindTextBoxInCell(cell);
            if (textBox != null && textBox.XLocation!=null)
            {
                return textBox.XLocation.Value.Y;
            }
            
            return 0;
        }

        /// <summary>
        /// A text box is preferred over static text. If the text box has no binding, or extracting
        /// its value throws, data stays null and the width stays 0, so both public methods return
        /// 0.
        /// </summary>
        private void GetFontAndData(DocEngineWpfContainer cell, DataPath dataPath, out string data, out Font font,out double controlWidth, double fontModificationValue)
        {
            data = null;
            font = null;
            controlWidth = 0;
            var textBox = FindTextBoxInCell(cell);
            if (textBox != null)
            {
                font = _pdfFontCreator.CreateFont(textBox);

                if (string.IsNullOrEmpty(textBox.BoundTo))
                {

                    return;
                }

                try
                {
                    data = DataExtractor.GetValue(textBox.BoundTo, dataPath);
                }
                catch 
                {

                    return;
                }
                controlWidth = textBox.PrintableSize.Width;
            }
            else
            {
                var staticText = FindStaticTextInCell(cell);
                if (staticText != null)
                {
                    font = _pdfFontCreator.CreateFont(staticText);
                    data = staticText.Value;
                    controlWidth = staticText.PrintableSize.Width;
                }
            }
            if (font != null)
            {
                // A non-zero modification value shrinks the font: size 10 with a value of 1.5
                // becomes 8.5. The new font is registered through AddFont before it is used.
                if (fontModificationValue != 0)
                {
                    font = Font.ChangeSize(font, font.Size - (float)fontModificationValue);
                    font = _pdfFontCreator.AddFont(font);
                }
            }
        }

        private static TextBox FindTextBoxInCell(DocEngineWpfContainer cell)
        {
            // LogicalTreeHelper returns only the direct logical children, so controls nested
            // deeper in the cell are not found.
            var children = LogicalTreeHelper.GetChildren(cell);
            return children.OfType<TextBox>().FirstOrDefault();
        }

        private static StaticText FindStaticTextInCell(DocEngineWpfContainer cell)
        {
            var children = LogicalTreeHelper.GetChildren(cell);
            return children.OfType<StaticText>().FirstOrDefault();
        }
    }
}
