/*
 * Printable grid: a rectangle with column definitions and rows of cells, from which the builder
 * sizes its columns.
 */
using System.Collections.Generic;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.PrintableModel
{
    public interface IGrid : IRectangle, IPrintableElement
    {
        IEnumerable<IGridColumnDefinition> ColumnDefinitions { get; }

        IEnumerable<IGridRow> Rows { get; }
    }
}
