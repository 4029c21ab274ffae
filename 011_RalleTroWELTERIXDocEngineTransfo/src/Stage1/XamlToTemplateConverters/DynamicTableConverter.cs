/*
 * Converts a DynamicTable control into an ExDynamicTable template element by copying its layout,
 * border, font-scaling and row-count settings and then converting its nested columns, rows and
 * cells. Inherited printable, control and name properties are filled first through the base chain,
 * and the table-specific values are written after them. Cells are not copied directly but passed
 * back through the tree converter with the same factory, so each cell is handled by the converter
 * the factory chooses and the controls inside it are converted too.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.TemplateModel;
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.WpfControls;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage1.XamlToTemplateConverters
{
  internal class DynamicTableConverter : ExDocEnginePrintableWpfControlBasedConverter<DynamicTable, ExDynamicTable>
  {
    public static readonly IXamlToTemplateElementConverter Instance = new DynamicTableConverter();

    #region Overrides of ExDocEnginePrintableWpfControlBasedConverter<DynamicTable,ExDynamicTable>

    private DynamicTableConverter()
    {
    }

    protected override void FillProperties(DynamicTable source, ExDynamicTable target, IXamlToTemplateElementConverterFactory converterFactory)
    {
      base.FillProperties(source, target, converterFactory);
      target.BoundTo = source.BoundTo;
      target.AllowSeparateStaticRows = source.AllowSeparateStaticRows;
      target.FooterRowCount = source.FooterRowCount;
      target.HeaderRowCount = source.HeaderRowCount;
      target.PrintableHeaderHeight = source.PrintableHeaderHeight;
      target.PrintableFooterHeight = source.PrintableFooterHeight;
      target.PrintableSizeOnAdditionalPage = source.PrintableSizeOnAdditionalPage;
      target.PrintableLocationOnAdditionalPage = source.PrintableLocationOnAdditionalPage;
      target.RepeatHeader = source.RepeatHeader;
      target.ShowBorder = source.ShowBorder;
      target.ColumnWidthChange = source.ColumnWidthChange;
      target.RowHeightChange = source.RowHeightChange;
      // The cast maps by underlying numeric value, not by member name, so the WPF-side and
      // template-side enums must keep the same number for each mode.
      target.FontSizeChangeMode = (TemplateAbstraction.FontSizeChangeMode)source.FontSizeChangeMode;
      target.HeaderFontSizeChange = source.HeaderFontSizeChange;
      target.FooterFontSizeChange = source.FooterFontSizeChange;
      target.MinimumDynamicRowCount = source.MinimumDynamicRowCount;
      target.PrintableCommonBorderWidth = source.PrintableCommonBorderWidth;
      target.FullExportOnFirstPage = source.FullExportOnFirstPage;
      target.PrintableDefaultRowHeight = source.PrintableDefaultRowHeight;
      target.AdditionalTablesToRightCount = source.AdditionalTablesToRight;
      // Only the Width part of the source indent is copied.
      target.PrintableAdditionalTablesToRightIndent = source.PrintableAdditionalTablesToRightIndent.Width;
      // Each minimum-row-count entry becomes a new ExMinRowCountValue holding its level and
      // minimum count; ToArray makes the mapping run now instead of when the array is first read.
      target.MinRowCount = source.MinRowCount.Select(f =>
          {
            return ExMinRowCountValue.Create(f.Level, f.MinCount);
          }).ToArray();
      // Columns are optional: when the source has none, the target's PrintableColumns keeps the
      // value a new ExDynamicTable starts with.
      if (source.PrintableColumns != null)
      {
        target.PrintableColumns = source.PrintableColumns.Select(ConvertDynamicColumn).ToArray();
      }
      // Each dynamic cell is converted as a whole subtree, so the elements placed inside the cell
      // become template elements as well.
      target.Cells = source.Cells.Select(f =>
        {
          return ConvertDynamicCell(f, converterFactory);
        }).ToArray();
      // Header rows keep only their flexible and printable heights, while header cells are
      // converted as subtrees like the dynamic cells and wrapped in a cell collection.
      target.HeaderRows = source.HeaderRows.Select(ConvertStaticRow).ToArray();
      target.HeaderCells = new ExStaticTableCellCollection(source.HeaderCells.Select(f =>
      {
        return ConvertStaticCell(f, converterFactory);
      }));
      // Footer rows and cells take the same path as the header ones.
      target.FooterRows = source.FooterRows.Select(ConvertStaticRow).ToArray();
      target.FooterCells = new ExStaticTableCellCollection(source.FooterCells.Select(f =>
      {
        return ConvertStaticCell(f, converterFactory);
      }));
    }
    #endregion

    #region Helpers
    /// <summary>
    /// The cast throws InvalidCastException if the converter chosen for the cell returns something
    /// that is not a dynamic table cell.
    /// </summary>
    private IExDynamicTableCell ConvertDynamicCell(DynamicTableCell dynamicTableCell, IXamlToTemplateElementConverterFactory converterFactory)
    {
      return (IExDynamicTableCell)WpfControlTreeToTemplateModelConverter.ConvertAbstractTree(dynamicTableCell, converterFactory);
    }

    private IExStaticTableCell ConvertStaticCell(StaticTableCell staticTableCell, IXamlToTemplateElementConverterFactory converterFactory)
    {
      return (IExStaticTableCell)WpfControlTreeToTemplateModelConverter.ConvertAbstractTree(staticTableCell, converterFactory);
    }

    private IExDynamicColumn ConvertDynamicColumn(DynamicColumn arg)
    {
      return new ExDynamicColumn()
               {
                 FlexibleWidth = arg.FlexibleWidth,
                 PrintableWidth = arg.PrintableWidth,
               };
    }

    private IExStaticRow ConvertStaticRow(StaticRow arg)
    {
      return new ExStaticRow()
               {
                  FlexibleHeight = arg.FlexibleHeight,
                  PrintableHeight = arg.PrintableHeight
               };
    }
    #endregion

  }
}
