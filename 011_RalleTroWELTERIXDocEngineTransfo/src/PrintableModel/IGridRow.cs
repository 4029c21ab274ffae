/*
 * Grid row: its cells in order and one height for all of them.
 */
using System;
using System.Collections.Generic;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.PrintableModel
{
    public interface IGridRow
    {
        IEnumerable<IGridCell> Cells { get; }

        Single Height { get; set; }
    }
}
