/*
 * Creates GridCell objects with fixed defaults: a black border, Right boundaries, no fill, no
 * rotation, and a span of one column and one row. The overloads differ only in the border type and
 * width they pass on; when no width is given, PdfTableCreator.TableBorderWidth is used.
 */
using System.Drawing;
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.PrintableModel;
using Rectangle = iTextSharp.text.Rectangle;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage2.PDFControls {
    /// <summary>
    ///     Creates table cells.
    /// </summary>
    internal class PdfTableCellCreator {
        /// <summary>
        /// Uses a full box border with the caller's width.
        /// </summary>
        public IGridCell CreateStaticTableCell(float cellWidth, float cellHeight, float borderWidth) {
            return CreateCell(cellWidth, cellHeight, Rectangle.BOX, borderWidth);
        }

        /// <summary>
        /// Uses a full box border with the shared table border width.
        /// </summary>
        public IGridCell CreateDynamicTableCell(float cellWidth, float cellHeight) {
            return CreateCell(cellWidth, cellHeight, Rectangle.BOX, PdfTableCreator.TableBorderWidth);
        }

        public IGridCell CreateCell(float cellWidth, float cellHeight, int borderType) {
            return CreateCell(cellWidth, cellHeight, borderType, PdfTableCreator.TableBorderWidth);
        }

        /// <summary>
        /// Each call returns a new cell. Boundaries stays Right whatever borderType is passed.
        /// </summary>
        public IGridCell CreateCell(float cellWidth, float cellHeight, int borderType, float borderWidth) {
            return new GridCell {
                Border = borderType,
                BorderColor = Color.Black,
                BorderWidth = borderWidth,
                Boundaries = GridCellBoundaries.Right,
                Filled = false,
                Width = cellWidth,
                Height = cellHeight,
                RotationDegree = 0f,
                Colspan = 1,
                Rowspan = 1
            };
        }
    }
}
