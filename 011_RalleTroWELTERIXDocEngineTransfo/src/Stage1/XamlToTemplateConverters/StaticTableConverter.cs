/*
 * Copies a WPF static table into its template-model counterpart after the base converter has
 * filled the shared control properties. Columns and rows become plain width and height records.
 * Each cell is sent back through WpfControlTreeToTemplateModelConverter with the same factory, so
 * nested cell content is converted too. One shared converter is exposed through Instance.
 */
using System.Linq;
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.TemplateModel;
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.WpfControls;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage1.XamlToTemplateConverters
{
    internal class StaticTableConverter : ExDocEnginePrintableWpfControlBasedConverter<StaticTable, ExStaticTable>
    {
        private StaticTableConverter() {}
        protected override void FillProperties(StaticTable source, ExStaticTable target, IXamlToTemplateElementConverterFactory converterFactory)
        {
            base.FillProperties(source, target, converterFactory);
            target.ShowBorder = source.ShowBorder;
            target.ColumnWidthChange = source.ColumnWidthChange;
            target.RowHeightChange = source.RowHeightChange;
            // The enum is cast by numeric value, so both FontSizeChangeMode enums must keep
            // matching underlying values.
            target.FontSizeChangeMode = (TemplateAbstraction.FontSizeChangeMode)source.FontSizeChangeMode;
            target.PrintableCommonBorderWidth = source.PrintableCommonBorderWidth;
            // When the source has no column list, target.PrintableColumns keeps whatever value the
            // new target already had.
            if (source.PrintableColumns != null)
                target.PrintableColumns = source.PrintableColumns.Select(ConvertStaticColumn).ToArray();
            // Each cell goes through the generic tree converter and is then cast, so a converter
            // returning anything other than IExStaticTableCell makes the cast throw
            // InvalidCastException.
            target.Cells = new ExStaticTableCellCollection(source.Cells.Select(f => ConvertStaticCell(f, converterFactory)).ToArray());
            target.PrintableRows = source.PrintableRows.Select(ConvertStaticRow).ToArray();
        }

        private IExStaticTableCell ConvertStaticCell(StaticTableCell staticTableCell, IXamlToTemplateElementConverterFactory converterFactory)
        {
            return (IExStaticTableCell) WpfControlTreeToTemplateModelConverter.ConvertAbstractTree(staticTableCell, converterFactory);
        }

        private IExStaticColumn ConvertStaticColumn(StaticColumn arg)
        {
            return new ExStaticColumn
                       {
                           FlexibleWidth = arg.FlexibleWidth,
                           PrintableWidth = arg.PrintableWidth
                       };
        }

        private IExStaticRow ConvertStaticRow(StaticRow arg)
        {
            return new ExStaticRow
                       {
                           FlexibleHeight = arg.FlexibleHeight,
                           PrintableHeight = arg.PrintableHeight
                       };
        }
        
        
        /// <summary>
        /// One shared instance; the converter has no fields, so reusing it across calls carries no
        /// state.
        /// </summary>
        public static readonly IXamlToTemplateElementConverter Instance = new StaticTableConverter();
    }
}
