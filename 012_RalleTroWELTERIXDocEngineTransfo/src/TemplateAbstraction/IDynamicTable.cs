/*
 * Describes a dynamic table for printing in two layers. The non-generic interface carries row
 * heights, header and footer counts, additional-page geometry, repeat, border and resize flags,
 * and a minimum dynamic row count. The generic interface adds typed columns, header and footer
 * rows and cells, and cell lookups. Through IPrintableBindingInfo, the generic interface also
 * carries a BoundTo string.
 */
namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.TemplateAbstraction
{
  #region Using Directives

  using System.Windows; 

  #endregion
  public interface IDynamicTable
  {
    double PrintableDefaultRowHeight { get; }
    int HeaderRowCount { get; }
    int FooterRowCount { get; }
    
    double PrintableHeaderHeight { get; }
    double PrintableFooterHeight { get; }
  
    Size PrintableSizeOnAdditionalPage { get; }
    Point PrintableLocationOnAdditionalPage { get; }

    bool RepeatHeader { get; }
    bool ShowBorder { get; }
    
    bool ColumnWidthChange { get; }
    bool RowHeightChange { get; }
    FontSizeChangeMode FontSizeChangeMode { get; }
    bool HeaderFontSizeChange { get; }
    bool FooterFontSizeChange { get; }

    int MinimumDynamicRowCount { get; }

    double PrintableCommonBorderWidth { get; }

    bool AllowSeparateStaticRows { get; }

    bool FullExportOnFirstPage { get; }
  }

  /// <summary>
  /// Only TStaticTableCell is constrained, to IStaticTableCell, which lets HeaderCells and
  /// FooterCells be typed as IStaticCellCollection; the column, dynamic cell and row types are
  /// unconstrained.
  /// </summary>
  public interface IDynamicTable<TDynamicColumn, TDynamicTableCell, TStaticRow, TStaticTableCell>
  : IDynamicTable, IPrintableBindingInfo
    where TStaticTableCell : IStaticTableCell
  {
    System.Collections.Generic.IList<TDynamicColumn> PrintableColumns { get; }
    System.Collections.Generic.IList<TStaticRow> HeaderRows { get; }
    System.Collections.Generic.IList<TStaticRow> FooterRows { get; }

    IStaticCellCollection<TStaticTableCell> HeaderCells { get; }
    IStaticCellCollection<TStaticTableCell> FooterCells { get; }

    /// <summary>
    /// Dynamic cells are looked up by column alone, while header and footer cells take both a row
    /// and a column.
    /// </summary>
    TDynamicTableCell GetCell(int column);
    TStaticTableCell GetHeaderCell(int row, int column);
    TStaticTableCell GetFooterCell(int row, int column);
  }
}
