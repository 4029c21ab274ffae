/*
 * Appends column definitions to a grid's ColumnDefinitions in the order the collection enumerates
 * them, so column position follows that order. Static columns keep their printable width, while
 * dynamic columns add a per-column value from the table columns map. Existing definitions are not
 * cleared, so a second call appends another set.
 */
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.PrintableModel;
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage2.TableDimensions;
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.WpfControls;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage2.PDFControls {
    /// <summary>
    ///     Fills the column definitions of a table.
    /// </summary>
    internal class PdfTableColumnCollectionCreator {
        internal void CreateStaticColumns(Grid grid, StaticColumnCollection columnCollection) {
            foreach (StaticColumn column in columnCollection) {
                var columnDefinition = new GridColumnDefinition();
                columnDefinition.Width = (float)column.PrintableWidth;
                grid.ColumnDefinitions.Add(columnDefinition);
            }
        }

        /// <summary>
        /// columnIndex counts from 0 in enumeration order and is the key into the map. For example,
        /// a column with printable width 40 and a map value of 5 becomes 45 wide.
        /// </summary>
        internal void CreateDynamicColumns(Grid grid, DynamicColumnCollection columnCollection, TableColumnsMap tableColumnsMap) {
            int columnIndex = 0;
            foreach (DynamicColumn column in columnCollection) {
                var columnDefinition = new GridColumnDefinition();
                columnDefinition.Width = (float)column.PrintableWidth + (float)tableColumnsMap.GetModificationValue(columnIndex);
                grid.ColumnDefinitions.Add(columnDefinition);
                columnIndex++;
            }
        }

        /// <summary>
        /// Adds one column of exactly the given width.
        /// </summary>
        internal void CreateSingleColumn(Grid grid, float columnWidth) {
            var columnDefinition = new GridColumnDefinition();
            columnDefinition.Width = columnWidth;
            grid.ColumnDefinitions.Add(columnDefinition);
        }
    }
}
