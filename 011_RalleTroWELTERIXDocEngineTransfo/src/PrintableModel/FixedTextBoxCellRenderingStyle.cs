/*
 * Names three ways to draw the cells of a fixed text box.
 */
namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.PrintableModel
{
    public enum FixedTextBoxCellRenderingStyle
    {
        SeparateCells = 0,
        JoinCells = 1,
        NoBorder = 2,
    }
}
