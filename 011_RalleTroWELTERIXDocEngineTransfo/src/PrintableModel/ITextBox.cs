/*
 * A printable box that also carries text, a font color, horizontal and vertical alignment codes,
 * paddings as a RectangleF, and a font.
 */
using System.Drawing;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.PrintableModel
{
    public interface ITextBox : IRectangle, IPrintableElement
    {
        string Text { get; }

        Color FontColor { get; }

        int TextAlignmentH { get; }

        int TextAlignmentV { get; }

        RectangleF Paddings { get; }

        Font Font { get; }
    }
}
