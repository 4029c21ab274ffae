/*
 * Text box drawn as a row of cells, with a cell size, cell border width, border color and border
 * flags.
 */
using System.Drawing;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.PrintableModel
{
    public interface IFixedTextBox : ITextBox, IRectangle, IPrintableElement
    {
        SizeF CellSize { get; }
        float CellBorderWidth { get; }
        Color CellBorderColor { get; }
        int CellBorder { get; }
    }
}
