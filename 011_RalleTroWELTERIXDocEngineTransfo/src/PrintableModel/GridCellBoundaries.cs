/*
 * Flag enum naming the four sides of a grid cell.
 */
using System;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.PrintableModel
{
    [Flags]
    public enum GridCellBoundaries
    {
        Top = 0,
        Bottom = 1,
        Left = 2,
        Right = 3
    }
}
