/*
 * Turns a WPF control's font settings into the PDF model's Font or into a System.Drawing.Font. The
 * family name comes from FontFamily.Source and the bold and italic flags from
 * TransformationHelper. The default font is Arial at size 10 with all three flags false.
 */
using System.Windows.Controls;
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.PrintableModel;
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.WpfControls;
using Font = RalleTro.WELTERIX.DocEngine.Transformation.PDF.PrintableModel.Font;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage2.PDFControls {
    /// <summary>
    /// Класс, создающий PDF-шрифт из заданного Control
    /// </summary>
    internal class PdfFontCreator : IPdfFontCreator {

        public Font CreateDefautFont() {
            var font = new Font("Arial", 10.0f, false, false, false);
            return font;
        }
        /// <summary>
        /// Создает PDF-шрифт из заданного Control
        /// </summary>
        /// <param name="xamlControl">Control</param>
        /// <returns>PDF-шрифт</returns>
        public Font CreateFont(Control xamlControl) {
            // The size goes through LengthUnitHelper.WpfPixelsToPdfPixels; SemiBold, Bold and
            // ExtraBold weights set bold, and the last flag is always false.
            var font = new Font(xamlControl.FontFamily.Source,
                                             (float)LengthUnitHelper.WpfPixelsToPdfPixels(xamlControl.FontSize),
                                             TransformationHelper.GetFontBold(xamlControl.FontWeight),
                                             TransformationHelper.GetFontItalic(xamlControl.FontStyle),
                                             false);
            return font;
        }

        public System.Drawing.Font CreateSystemDrawingFont(Control xamlControl) {
            // The WPF size is truncated to an integer and then reduced by 3, so 14.7 becomes 11. A
            // size under 4 gives zero or less, which the System.Drawing.Font constructor rejects.
            return new System.Drawing.Font(xamlControl.FontFamily.Source,
                                          ((int)xamlControl.FontSize - 3));
        }


        public Font AddFont(Font font) {
            return font;
        }
    }
}
