/*
 * Appends rows to a grid's Rows collection without clearing it. Static rows keep their printable
 * height. A dynamic table gets its header rows, then rowCount body rows, then its footer rows, in
 * that order. Body row heights combine a default height with per-row values from the table rows
 * map.
 */
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.PrintableModel;
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage2.TableDimensions;
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.WpfControls;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage2.PDFControls {
    /// <summary>
    ///     Fills the rows of a table.
    /// </summary>
    internal class PdfTableRowCollectionCreator {
        internal void CreateStaticRows(Grid grid, StaticRowCollection rowCollection) {
            foreach (StaticRow row in rowCollection) {
                var gridRow = new GridRow();
                gridRow.Height = (float)row.PrintableHeight;
                grid.Rows.Add(gridRow);
            }
        }

        /// <summary>
        /// Null header or footer collections are skipped. A rowCount of zero or less adds no body
        /// rows.
        /// </summary>
        internal void CreateDynamicRows(Grid grid, int rowCount, int minTableRowCount, float defaultRowHeight, StaticRowCollection headerRows, StaticRowCollection footerRows, TableRowsMap tableRowsMap, int startRowInMap) {
            if (headerRows != null) {
                foreach (StaticRow headerRow in headerRows) {
                    var gridRow = new GridRow();
                    gridRow.Height = (float)headerRow.PrintableHeight;
                    grid.Rows.Add(gridRow);
                }
            }

            for (int rowIndex = 0; rowIndex < rowCount; rowIndex++) {
                var gridRow = new GridRow();
                // The map is read at rowIndex + startRowInMap. With startRowInMap 10, the first
                // body row reads entry 10, and a default of 15 plus a map value of 3 gives a
                // height of 18.
                gridRow.Height = defaultRowHeight + (float)tableRowsMap.GetModificationValue(rowIndex + startRowInMap);
                grid.Rows.Add(gridRow);
            }

            if (footerRows != null) {
                foreach (StaticRow footerRow in footerRows) {
                    var gridRow = new GridRow();
                    gridRow.Height = (float)footerRow.PrintableHeight;
                    grid.Rows.Add(gridRow);
                }
            }
        }

        /// <summary>
        /// Adds one row of exactly the given height.
        /// </summary>
        internal void CreateSingleRow(Grid grid, float rowHeight) {
            var gridRow = new GridRow();
            gridRow.Height = rowHeight;
            grid.Rows.Add(gridRow);
        }
    }
}
