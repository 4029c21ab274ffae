/*
 * Describes a fixed-grid table through typed columns, rows and a cell collection, plus border and
 * resize settings. It shares IDynamicTable's adjustment members but has no header, footer or
 * binding.
 */
namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.TemplateAbstraction
{
  #region Using Directives

  using System.Collections.Generic; 

  #endregion
  public interface IStaticTable<TStaticColumn, TStaticRow, TStaticTableCell>
    where TStaticTableCell : IStaticTableCell
  {
    IList<TStaticColumn> PrintableColumns { get; }
    IList<TStaticRow> PrintableRows { get; }
    IStaticCellCollection<TStaticTableCell> Cells { get; }

    bool ShowBorder { get; }
    bool ColumnWidthChange { get; }
    bool RowHeightChange { get; }
    FontSizeChangeMode FontSizeChangeMode { get; }
    double PrintableCommonBorderWidth { get; }

    TStaticTableCell GetCell(int row, int column);
  }
}
