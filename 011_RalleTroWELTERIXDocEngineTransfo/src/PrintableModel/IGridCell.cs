/*
 * Grid cell with printable contents, its boundary sides, and how many columns and rows it spans.
 */
using System;
using System.Collections.Generic;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.PrintableModel
{
    public interface IGridCell : IRectangle, IPrintableElement
    {
        IEnumerable<IPrintableElement> Contents { get; }
        
        GridCellBoundaries Boundaries { get; set; }
        
        Int32 Colspan { get; set; }

        Int32 Rowspan { get; set; }
    }
}
