/*
 * Builds printable Grid tables in three forms: a simple single-column, single-row table, a
 * borderless container holding one empty cell, and a slice of a dynamic table. Each starts from
 * CreateEmptyTable, which sets position and width, no border and Height 0. The injected column and
 * row collection creators then add column definitions and rows, and the cell creator supplies the
 * container's cell.
 */
namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage2.PDFControls
{
    using System.Drawing;
    using System.Windows;

    using PrintableModel;

    using Stage2.TableDimensions;

    using WpfControls;

    using Grid = PrintableModel.Grid;
    using Point = System.Windows.Point;
    using Rectangle = PrintableModel.Rectangle;
    using Size = System.Windows.Size;

    internal class PdfTableCreator
    {
        internal static readonly float TableBorderWidth = 0.5f;

        private PdfTableCellCreator PdfTableCellCreator { get; set; }

        private PdfTableColumnCollectionCreator PdfTableColumnCollectionCreator { get; set; }

        private PdfTableRowCollectionCreator PdfTableRowCollectionCreator { get; set; }

        public PdfTableCreator(PdfTableCellCreator pdfTableCellCreator, PdfTableColumnCollectionCreator pdfTableColumnCollectionCreator, PdfTableRowCollectionCreator pdfTableRowCollectionCreator)
        {
            this.PdfTableCellCreator = pdfTableCellCreator;
            this.PdfTableColumnCollectionCreator = pdfTableColumnCollectionCreator;
            this.PdfTableRowCollectionCreator = pdfTableRowCollectionCreator;
        }

        internal Grid CreateSimpleTable(Point location, Size size)
        {
            // The BOX border gives the simple table its full outline; the container passes 0
            // instead for no border.
            return CreateSimpleTable(location, size, BorderType.BOX);
        }

        /// <summary>
        /// Creates one column as wide as the size and one row as tall. It then sets Top, Left and
        /// Width again after the column and row creators have run, so the grid ends with the given
        /// location and width whatever those calls left in them.
        /// </summary>
        private Grid CreateSimpleTable(Point location, Size size, int borderType)
        {
            var grid = CreateEmptyTable(location, size);
            PdfTableColumnCollectionCreator.CreateSingleColumn(grid, (float)size.Width);
            PdfTableRowCollectionCreator.CreateSingleRow(grid, (float)size.Height);

            grid.Top = (float)location.Y;
            grid.Left = (float)location.X;
            grid.Width = (float)size.Width;
            grid.Border = borderType;
            return grid;
        }

        internal Grid CreateContainer(Point location, Size size)
        {
            var container = CreateSimpleTable(location, size, 0);
            // The cast assumes the row collection creator put a GridRow at index 0. The single
            // cell added matches column 0's width and that row's height.
            var row = (GridRow)container.Rows[0];
            row.Cells.Add(PdfTableCellCreator.CreateCell(container.ColumnDefinitions[0].Width, row.Height, 0));

            return container;
        }

        internal Grid CreateDynamicTablePart(UIElement xamlControl, int rowCount, int startRowInMap, Point location, Size size, TableColumnsMap tableColumnsMap, TableRowsMap tableRowsMap)
        {
            var grid = CreateEmptyTable(location, size);
            // A control that is not an IDynamicTable gets back the empty grid, with no columns or
            // rows.
            if (xamlControl is IDynamicTable)
            {
                var dynamicTableControl = xamlControl as IDynamicTable;

                PdfTableColumnCollectionCreator.CreateDynamicColumns(grid, dynamicTableControl.PrintableColumns, tableColumnsMap);

                PdfTableRowCollectionCreator.CreateDynamicRows(grid, rowCount, rowCount, (float)dynamicTableControl.PrintableDefaultRowHeight, null, null, tableRowsMap, startRowInMap);

                // Top moves down by the created row count times the default row height: 5 rows of
                // 12 shift a Top of 100 to 160.
                var heightCorrection = grid.Rows.Count * dynamicTableControl.PrintableDefaultRowHeight;
                grid.Top += (float)heightCorrection;
                // The width is rebuilt from the created column definitions, replacing the size passed in.
                grid.Width = 0;

                // Example: columns of 40, 60 and 30 give a width of 130.
                for (var i = 0; i < grid.ColumnDefinitions.Count; i++)
                {
                    var columnWidth = grid.ColumnDefinitions[i].Width;
                    grid.Width += columnWidth;
                }
            }

            return grid;
        }

        private Grid CreateEmptyTable(Point location, Size size)
        {
            // Height starts at 0 and no method in this class sets it; the border stays off until
            // CreateSimpleTable sets one.
            var grid = new Grid
            {
                Border = 0,
                BorderColor = Color.Black,
                BorderWidth = 0,
                FillColor = Color.White,
                Filled = false,
                Left = (float)location.X,
                Top = (float)location.Y,
                Width = (float)size.Width,
                Height = 0
            };
            return grid;
        }
    }
}
