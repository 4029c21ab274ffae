/*
 * Makes fonts for printable text: a default font, one built from a WPF control, a System.Drawing
 * font from a control, and AddFont, which takes a font and returns one.
 */
using System.Drawing;
using System.Windows.Controls;
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.PrintableModel;
using Font = RalleTro.WELTERIX.DocEngine.Transformation.PDF.PrintableModel.Font;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage2.PDFControls
{
    internal interface IPdfFontCreator
    {
        Font CreateDefautFont();
        Font CreateFont(Control xamlControl);
        System.Drawing.Font CreateSystemDrawingFont(Control xamlControl);
        Font AddFont(Font font);
    }
}
