using System.Collections.Generic;
using System.Drawing;
using iTextSharp.text.pdf;
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.PrintableModel;
using Rectangle = iTextSharp.text.Rectangle;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage3
{
    /// <summary>
    /// Draws the contents of a grid cell when the cell is laid out: the elements go into a
    /// template of the cell's size, placed at the cell's offset from the top left of the grid.
    /// </summary>
    internal class CellEventGrid : IPdfPCellEvent
    {
        private readonly IEnumerable<IPrintableElement> _contents;
        private readonly SizeF _size;
        private readonly PointF _offset;
        private readonly PdfTemplate _target;
        private readonly PrintableDocumentBuilder _builder;

        /// <param name="offset">X: the widths of the preceding columns; Y: the heights of the rows up
        /// to and including the cell's row.</param>
        /// <param name="target">Template to draw on; null draws on the template the grid is written to.</param>
        public CellEventGrid(IEnumerable<IPrintableElement> contents, SizeF size, PointF offset,
            PdfTemplate target, PrintableDocumentBuilder builder)
        {
            _contents = contents;
            _size = size;
            _offset = offset;
            _target = target;
            _builder = builder;
        }

        public void CellLayout(PdfPCell cell, Rectangle position, PdfContentByte[] canvases)
        {
            var canvas = _target ?? (PdfTemplate)canvases[PdfPTable.TEXTCANVAS];
            PdfTemplate tmp = canvas.CreateTemplate(_size.Width, _size.Height);
            _builder.FormatCanvas(_contents, tmp);
            canvas.AddTemplate(tmp, _offset.X, canvas.Height - _offset.Y);
        }
    }
}
