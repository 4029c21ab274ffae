/*
 * Renders pages of printable model elements into a PDF written to the caller's stream, using
 * iTextSharp. BuildPages creates per-run image caches and opens an A4 document. For each page it
 * draws every element into a page-sized template, and FormatCanvas fills that template by
 * dispatching on the element's type. Rectangles, text boxes, fixed text boxes and EAN barcodes are
 * built as images and cached by element reference and container height, so a repeated element
 * reuses its positioned image. Model coordinates are measured down from the top edge and are
 * flipped by subtracting them from the container height.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.PrintableModel;
using iTextSharp.text;
using iTextSharp.text.pdf;
using Jalmevo.WELTERIX.DocEngine.Interaction.ProcessProgress;
using Color = iTextSharp.text.BaseColor;
using Image = iTextSharp.text.Image;
using PdfFont = iTextSharp.text.Font;
using Rectangle = iTextSharp.text.Rectangle;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage3
{
    public class PrintableDocumentBuilder : IPrintableDocumentBuilder
    {
        /// <summary>
        /// These caches exist only between InitCache and ClearCache, so a cached element type
        /// passed to FormatCanvas outside a BuildPages call hits a null reference.
        /// </summary>
        private IObjectsStorage<Key<IEanBarCode>, Image> _barCodes;
        private IObjectsStorage<Key<ITextBox>, Image> _textboxes;
        private IObjectsStorage<Key<IRectangle>, Image> _rectangles;

        public void BuildPages(Stream targetStream, DocumentPreferences documentPreferences, 
                ICollection<Page> pages, IProcessProgress processProgress)
        {
            // A null progress sink is replaced so the rest of the build can report steps
            // unconditionally.
            if (processProgress == null)
            {
                processProgress = new NullProcessProgress();
            }

            // The caches are created before the build and dropped in finally, so cached images
            // never outlive one call, even when rendering throws.
            InitCache();
            try
            {
                BuildPagesInternal(targetStream, documentPreferences, pages, processProgress);
            }
            finally
            {
                ClearCache();
            }
        }

        private void BuildPagesInternal(Stream targetStream, DocumentPreferences documentPreferences,
                ICollection<Page> pages, IProcessProgress processProgress)
        {
            // One step for opening, one per page and one for closing: three pages give 5 steps.
            processProgress.StepCount = pages.Count + 2;
            processProgress.CompletedSteps = 0;

            // The document starts as A4 portrait; a landscape preference rotates it, and that
            // orientation becomes the fallback for pages set to Default.
            Rectangle pageSize = PageSize.A4;
            PageOrientation documentOrientation = PageOrientation.Portrait;
            if (documentPreferences.PaperLandscapeOriented)
            {
                pageSize = pageSize.Rotate();
                documentOrientation = PageOrientation.Landscape;
            }

            var iTextDocument = new iTextSharp.text.Document(pageSize);
            var writer = PdfWriter.GetInstance(iTextDocument, targetStream);
            // Keeps targetStream open after the document is closed, so the caller still owns and
            // can read it.
            writer.CloseStream = false;
            iTextDocument.Open();
            PdfContentByte cb = writer.DirectContent;

            processProgress.CompletedSteps++;

            foreach (Page pg in pages)
            {
                FormatPage(documentOrientation, pg, cb);
                processProgress.CompletedSteps++;
            }

            // Closing the document writes the remaining PDF output; it happens only after the
            // critical section has been entered and before it is disposed.
            using (var criticalSection = new RenderPdfCriticalSection())
            {
                criticalSection.Enter();
                iTextDocument.Close();
            }

            processProgress.CompletedSteps++;
        }

        private void ClearCache()
        {
            _textboxes = null;
            _barCodes = null;
            _rectangles = null;
        }

        private void InitCache()
        {
            _textboxes = new ObjectsStorage<Key<ITextBox>, Image>();
            _barCodes = new ObjectsStorage<Key<IEanBarCode>, Image>();
            _rectangles = new ObjectsStorage<Key<IRectangle>, Image>();
        }

        private void FormatPage(PageOrientation documentOrientation, Page pg, PdfContentByte cb)
        {
            // A page with Default orientation inherits the document orientation; otherwise each
            // page picks portrait or landscape A4 itself.
            PageOrientation pageOrientation = pg.Orientation;
            if (pg.Orientation == PageOrientation.Default)
            {
                pageOrientation = documentOrientation;
            }
            Rectangle pgSize = PageSize.A4;
            if (pageOrientation == PageOrientation.Landscape)
            {
                pgSize = pgSize.Rotate();
            }
            // The size must be set before NewPage, because iText applies the pending page size
            // when the new page starts.
            cb.PdfDocument.SetPageSize(pgSize);
            cb.PdfDocument.NewPage();

            // Elements go into a template the size of the page, whose Height is then the reference
            // for flipping top-based model coordinates; the template is placed at the page origin.
            PdfTemplate tmp = cb.CreateTemplate(cb.PdfDocument.PageSize.Width, cb.PdfDocument.PageSize.Height);

            FormatCanvas(pg.Elements, tmp);
            cb.AddTemplate(tmp, 0, 0);
        }

        public void FormatCanvas(IEnumerable<IPrintableElement> items, PdfTemplate cb)
        {
            // Test order matters: IGrid and IImage both extend IRectangle, so the IRectangle
            // branch comes last and only catches rectangles not matched earlier; elements matching
            // no branch are skipped without error.
            foreach (IPrintableElement pe in items)
            {
                if (pe is FixedTextBox)
                {
                    PutFixedTextBox(cb, (FixedTextBox)pe);
                }
                else if (pe is TextBox)
                {
                    PutTextBox(cb, (TextBox)pe);
                }
                else if (pe is IGrid)
                {
                    PutGrid(cb, (Grid)pe);
                }
                else if (pe is IEanBarCode)
                {
                    PutEanBarcode(cb, (IEanBarCode)pe);
                }
                else if (pe is ILine)
                {
                    PutLine(cb, (ILine) pe);
                }
                else if (pe is IImage)
                {
                    PutImage(cb, (IImage)pe);
                }
                else if (pe is IRectangle)
                {
                    PutRectangle(cb, (IRectangle) pe);
                }
            }
        }

        private void PutRectangle(PdfTemplate cb, IRectangle re)
        {
            // The key pairs this element with the canvas height, because the image stores an
            // absolute position computed from that height; a null lookup result means it is not
            // cached yet.
            var key = new Key<IRectangle>(re, cb.Height);
            Image image = _rectangles.GetObject(key);
            if (image == null)
            {
                // The template is created small and then resized to the rectangle's own width and
                // height.
                PdfTemplate tmp = cb.CreateTemplate(20, 20);
                tmp.Width = re.Width;
                tmp.Height = re.Height;
                var borderColor = new Color(re.BorderColor);
                var filledColor = new Color(re.FillColor);

                var rectangle = new Rectangle(0, 0, tmp.Width, tmp.Height);
                rectangle.Border = re.Border;
                rectangle.BorderWidth = re.BorderWidth;
                rectangle.BorderColor = borderColor;
                // The background color is set only when Filled, while the fill color for
                // FillStroke below is set either way.
                if (re.Filled)
                {
                    rectangle.BackgroundColor = filledColor;
                }

                tmp.Rectangle(rectangle);
                tmp.SetLineWidth(re.BorderWidth);
                tmp.SetColorFill(filledColor);
                tmp.SetColorStroke(borderColor);
                tmp.FillStroke();

                image = Image.GetInstance(tmp);
                if (re.RotationDegree != 0)
                {
                    image.RotationDegrees = re.RotationDegree;
                }

                // Model Top is measured down from the canvas top and PDF y up from the bottom:
                // canvas height 842, Top 100 and Height 50 give y 692.
                image.SetAbsolutePosition(re.Left, cb.Height - re.Top - re.Height);
                _rectangles.AddObject(key, image);
            }

            cb.AddImage(image);
        }

        private void PutTextBox(PdfTemplate cb, TextBox tb)
        {
            // Same cache lookup as for rectangles; a hit is added again and the method returns
            // without rebuilding.
            var key = new Key<ITextBox>(tb, cb.Height);
            Image image = _textboxes.GetObject(key);
            if (image != null)
            {
                cb.AddImage(image);
                return;
            }

            // A one-column table holds the text so iText lays it out and aligns it inside the box.
            var pdfPTable = new PdfPTable(1);
            var pdfFont = new PdfFont(PDFFontFactory.GetFont(tb.Font), tb.Font.Size, 0, new Color(tb.FontColor));
            PdfTemplate tmp = cb.CreateTemplate(20, 20);
            tmp.Fill();
            // The table is narrower than the box by four border widths and the template by two:
            // Width 100 and BorderWidth 1 give a 96 wide table in a 98 wide template.
            pdfPTable.TotalWidth = tb.Width - (tb.BorderWidth * 4);
            pdfPTable.SetWidthPercentage(new[] { 100.0F }, new Rectangle(0, 0, cb.Width, cb.Height));

            pdfPTable.DefaultCell.Border = tb.Border;
            pdfPTable.DefaultCell.FixedHeight = tb.Height - (tb.BorderWidth * 2);

            // The cell has no border or padding and a fixed height, so the row keeps the box
            // height whatever the text length.
            var c1 = new PdfPCell(new Phrase(tb.Text, pdfFont))
             {
                Border = 0,
                BorderWidth = 0,
                BackgroundColor = null,
                BorderColor = null,
                Padding = 0,
                FixedHeight = tb.Height - (tb.BorderWidth * 2)
            };

            tmp.Width = tb.Width - (tb.BorderWidth * 2);
            tmp.Height = tb.Height - (tb.BorderWidth * 2);

            c1.HorizontalAlignment = tb.TextAlignmentH;
            c1.VerticalAlignment = tb.TextAlignmentV;
            pdfPTable.AddCell(c1);
            // The table top is written two border widths below the template top: Height 30 and
            // BorderWidth 1 give a 28 high template with the table starting at y 26.
            pdfPTable.WriteSelectedRows(0, -1, 0 , tmp.Height - (tb.BorderWidth * 2), tmp);
            image = Image.GetInstance(tmp);

            if (tb.RotationDegree != 0)
            {
                image.RotationDegrees = tb.RotationDegree;
            }

            // Placement uses the image height, which is already two border widths less than the
            // model Height.
            image.SetAbsolutePosition(tb.Left, cb.Height - tb.Top - image.Height);
            cb.AddImage(image);
            _textboxes.AddObject(key, image);
        }

        private void PutFixedTextBox(PdfTemplate cb, FixedTextBox ftb)
        {
            var key = new Key<ITextBox>(ftb, cb.Height);
            Image image = _textboxes.GetObject(key);
            if (image != null)
            {
                cb.AddImage(image);
                return;
            }

            // Each character of Text gets its own column and cell; a null Text throws here, and an
            // empty one leaves no columns to lay out.
            int len = ftb.Text.Length;
            var pdfPTable = new PdfPTable(len);
            var pdfFont = new PdfFont(PDFFontFactory.GetFont(ftb.Font), ftb.Font.Size, 0,
                new Color(ftb.FontColor));

            PdfTemplate tmp = cb.CreateTemplate(20, 20);
            // The table is one border width narrower than the template and is written half a
            // border in, leaving half a border on each outer side: 5 characters, cell width 20 and
            // border 2 give a 98 wide table at x 1 in a 100 wide template.
            pdfPTable.TotalWidth = ftb.CellSize.Width * len - ftb.CellBorderWidth;

            // Integer division, but the widths are relative, so equal values still give equal
            // columns: 3 characters give 33 each.
            float cellWidth = 100 / len;
            var widths = new float[len];
            int i;
            for (i = 0; i < len; i++)
            {
                widths[i] = cellWidth;
             }
            pdfPTable.SetWidths(widths);

            pdfPTable.DefaultCell.HorizontalAlignment = ftb.TextAlignmentH;
            pdfPTable.DefaultCell.VerticalAlignment = ftb.TextAlignmentV;
            pdfPTable.DefaultCell.Border = ftb.CellBorder;
            pdfPTable.DefaultCell.BorderWidthBottom = ftb.CellBorderWidth;
            pdfPTable.DefaultCell.BorderWidthTop = ftb.CellBorderWidth;
            // Left and right borders are half width, so two touching cells together draw one full
            // border width.
            pdfPTable.DefaultCell.BorderWidthRight = ftb.CellBorderWidth / 2;
            pdfPTable.DefaultCell.BorderWidthLeft = ftb.CellBorderWidth / 2;
            pdfPTable.DefaultCell.BorderColor = new Color(ftb.CellBorderColor);
            pdfPTable.DefaultCell.FixedHeight = ftb.CellSize.Height;

            for (i = 0; i < len; i++)
            {
                var c1 = new PdfPCell(new Phrase(ftb.Text[i].ToString(), pdfFont))
                {
                    HorizontalAlignment = ftb.TextAlignmentH,
                    VerticalAlignment = ftb.TextAlignmentV,
                    FixedHeight = ftb.CellSize.Height,
                    Border = ftb.CellBorder,
                    BorderWidthBottom = ftb.CellBorderWidth,
                    BorderWidthTop = ftb.CellBorderWidth,
                    BorderWidthRight = ftb.CellBorderWidth / 2,
                    BorderWidthLeft = ftb.CellBorderWidth / 2,
                    BorderColor = new Color(ftb.CellBorderColor),
                };
                if (ftb.Filled)
                {
                    c1.BackgroundColor = new Color(ftb.FillColor);
                }
                // Paddings are read from the Paddings rectangle as X for top, Y for bottom, Width
                // for left and Height for right.
                c1.PaddingTop = ftb.Paddings.X;
                c1.PaddingBottom = ftb.Paddings.Y;
                c1.PaddingLeft = ftb.Paddings.Width;
                c1.PaddingRight = ftb.Paddings.Height;
                // With UseBorderPadding off, iText does not add the border width to these
                // paddings.
                c1.UseBorderPadding = false;
                pdfPTable.AddCell(c1);
            }

            tmp.Width = ftb.CellSize.Width * len;
            tmp.Height = ftb.CellSize.Height;
            pdfPTable.WriteSelectedRows(0, -1, ftb.CellBorderWidth / 2, tmp.Height, tmp);
            // An outer frame is stroked over the cells with the box's own Border flags and color,
            // at the cell border width.
            var rectangle = new Rectangle(0, 0, tmp.Width, tmp.Height);
            rectangle.Border = ftb.Border;
            rectangle.BorderColor = new Color(ftb.BorderColor);
            rectangle.BorderWidth = ftb.CellBorderWidth;

            tmp.Rectangle(rectangle);

            tmp.Stroke();
            image = Image.GetInstance(tmp);
            
            if (ftb.RotationDegree != 0)
            {
                image.RotationDegrees = ftb.RotationDegree;
            }

            // The image height equals CellSize.Height, so the box's top edge lands at the model
            // Top.
            image.SetAbsolutePosition(ftb.Left, cb.Height - ftb.Top - image.Height);
            
            cb.AddImage(image);
            _textboxes.AddObject(key, image);
        }
         
        /// <summary>
        /// Grids are not cached; each call builds a fresh table and template.
        /// </summary>
        private void PutGrid(PdfTemplate cb, IGrid g)
        {
            // The column count comes from the column definitions; a row with more cells than that
            // overflows the per-row cell array.
            int colCount = g.ColumnDefinitions.Count();
            var pdfPTable = new PdfPTable(colCount);
            float templateHeight = 0;
            var tmp = cb.CreateTemplate(20, 20);

            pdfPTable.TotalWidth = g.Width + g.BorderWidth * 2;
            pdfPTable.DefaultCell.Border = g.Border;
            pdfPTable.DefaultCell.BorderWidth = g.BorderWidth;
            pdfPTable.DefaultCell.BorderColor = new Color(g.BorderColor);

            PdfPCell[] pdfPCellArray;

            // The template height is the grid Height plus every row height: Height 10 with rows of
            // 20 and 30 gives 60.
            templateHeight = g.Height;
            foreach (IGridRow row in g.Rows)
                templateHeight += row.Height;

            int rowCtr = 0;
            foreach (IGridRow row in g.Rows)
            {
                // Each row fills a fresh array by cell position and is added to the table's rows
                // directly, not through AddCell.
                pdfPCellArray = new PdfPCell[colCount];

                var cellCtr = 0;
                foreach (IGridCell c in row.Cells)
                {
                    var pdfPCell = new PdfPCell();
                    if (c.Colspan > 1)
                        pdfPCell.SetLeading(100, 100);
                    
                    pdfPCell.FixedHeight = row.Height;
                    pdfPCell.Border = c.Border;
                    pdfPCell.BorderWidth = c.BorderWidth;
                    pdfPCell.BorderColor = new Color(c.BorderColor);
                    if (c.Filled)
                    {
                        pdfPCell.BackgroundColor = new Color(c.FillColor);
                    }
                    else
                    {
                        // Unfilled cells get a white background, so anything beneath the grid does
                        // not show through them.
                        pdfPCell.BackgroundColor = new Color(System.Drawing.Color.White);
                    }
                    pdfPCell.HorizontalAlignment = Element.ALIGN_LEFT;
                    pdfPCell.VerticalAlignment = Element.ALIGN_MIDDLE;
                    pdfPCell.Padding = 1;
                    pdfPCell.Colspan = c.Colspan;

                    // point is the cell's offset from the grid's top-left corner. Y sums the
                    // heights of all rows up to and including this one, so with rows of 20 and 30
                    // the second row gets 50. X sums the widths of the columns before this cell's
                    // position in the row.
                    var point = new System.Drawing.PointF(0, 0);
                    // take in account previous rows
                    for (int i = 0; i < rowCtr + 1; i++)
                    {
                        point.Y += g.Rows.ElementAt(i).Height;
                    }

                    for (int i = 0; i < cellCtr; i++)
                    {
                        // take in account previous columns
                        point.X += g.ColumnDefinitions.ElementAt(i).Width;
                    }

                    // The cell event gets the cell contents, a size of this position's column
                    // width by the row height, the offset, and the builder itself.
                    pdfPCell.CellEvent = new CellEventGrid(c.Contents, new System.Drawing.SizeF(
                        g.ColumnDefinitions.ElementAt(cellCtr).Width, row.Height), point, null, this);

                    pdfPCellArray[cellCtr] = pdfPCell;
                    cellCtr++;
                }

                var pdfPRow = new PdfPRow(pdfPCellArray);
                pdfPTable.Rows.Add(pdfPRow);
                rowCtr++;
            }

            var columnWidths = new float[g.ColumnDefinitions.Count()];

            // Column widths become percentages of TotalWidth, which includes two border widths:
            // widths 50 and 50 with Width 100 and BorderWidth 1 give a TotalWidth of 102 and about
            // 49.02 each.
            for (int i = 0; i < colCount; i++)
                columnWidths[i] = g.ColumnDefinitions.ElementAt(i).Width / pdfPTable.TotalWidth * 100; // CELL WIDTH
            pdfPTable.SetWidths(columnWidths);
            pdfPTable.WidthPercentage = 100;
            tmp.Width = pdfPTable.TotalWidth;
            tmp.Height = templateHeight;
            pdfPTable.WriteSelectedRows(0, -1, 0, tmp.Height, tmp);


            var img = Image.GetInstance(tmp);
            if (g.RotationDegree != 0)
            {
                img.RotationDegrees = g.RotationDegree;
            }
            // Canvas height 842 and Top 100 put the image's lower-left corner at y 742.
            img.SetAbsolutePosition(g.Left, cb.Height - g.Top);
            cb.AddImage(img);
        }

        private void PutEanBarcode(PdfTemplate pdfTemplate, IEanBarCode printableModelBarCode)
        {
            // Barcodes are cached by element and canvas height, since the created image carries
            // its absolute position.
            var key = new Key<IEanBarCode>(printableModelBarCode, pdfTemplate.Height);
            Image image = _barCodes.GetObject(key);
            if (image == null)
            {
                image = CreateImageForBarCode(pdfTemplate, printableModelBarCode);
                _barCodes.AddObject(key, image);
            }
            pdfTemplate.AddImage(image);
        }

        private static Image CreateImageForBarCode(PdfTemplate pdfTemplate, IEanBarCode printableModelBarCode)
        {
            // EAN-8 and EAN-13 model types pick the matching iText code type; any other barcode
            // gets code type 0.
            var barcode = new BarcodeEan()
                          {
                              CodeType = printableModelBarCode is IEan8BarCode
                                             ? Barcode.EAN8
                                             : printableModelBarCode is IEan13BarCode ? Barcode.EAN13 : 0,
                              Font = PDFFontFactory.GetFont(printableModelBarCode.Font),
                              Code = printableModelBarCode.Value
                          };

            // The image is built against the template, with the bars and the text colored
            // separately.
            Image img = barcode.CreateImageWithBarcode(pdfTemplate, new Color(printableModelBarCode.BarColor),
                new Color(printableModelBarCode.TextColor));

            if (printableModelBarCode.RotationDegree != 0)
            {
                img.RotationDegrees = printableModelBarCode.RotationDegree;
            }
            // y is the canvas height minus Top: height 842 and Top 100 give 742.
            img.SetAbsolutePosition(printableModelBarCode.Left, pdfTemplate.Height - printableModelBarCode.Top);
            
            // AbsoluteSized stretches the barcode to the model Width and Height; otherwise it
            // keeps the size iText generated.
            if (printableModelBarCode.AbsoluteSized)
            {
                img.ScaleAbsolute(printableModelBarCode.Width, printableModelBarCode.Height);
            }
            return img;
        }

        private void PutLine(PdfTemplate cb, ILine l)
        {
            // Lines are stroked straight onto the canvas and not cached; the stroke color and
            // width stay set in the canvas graphics state afterwards.
            cb.SetColorStroke(new Color(l.LineColor));
            cb.SetLineWidth(l.LineWidth);
            // Start and End are relative to the element's Left and Top and flipped against the
            // canvas height: height 842, Top 100 and Start.Y 10 give y 732.
            cb.MoveTo(l.Start.X + l.Left, cb.Height - l.Start.Y - l.Top);
            cb.LineTo(l.End.X + l.Left, cb.Height - l.End.Y - l.Top);
            cb.Stroke();
        }

        /// <summary>
        /// Images are not cached; the System.Drawing image is handed over as PNG bytes.
        /// </summary>
        private static void PutImage(PdfTemplate cb, IImage i)
        {
             var png = new MemoryStream();
             i.Image.Save(png, System.Drawing.Imaging.ImageFormat.Png);
             Image img = Image.GetInstance(png.ToArray());
          
             // Rotation is assigned even when it is zero, and the image is scaled to the model
             // Width and Height whatever its pixel size.
             img.SetAbsolutePosition(i.Left, cb.Height - i.Top - i.Height);
             img.RotationDegrees = i.RotationDegree;
             img.ScaleAbsolute(i.Width, i.Height);
             cb.AddImage(img);
        }

        #region Caching

        /// <summary>
        /// Keys are equal only for the same element instance on a canvas of exactly the same
        /// height. The same element drawn on a canvas of another height gets its own entry, because
        /// the cached image holds an absolute position.
        /// </summary>
        private sealed class Key<T> where T : IPrintableElement
        {
            private readonly float _height;
            private readonly T _element;

            public Key(T element, float containerHeight)
            {
                _element = element;
                _height = containerHeight;
            }

            private bool Equals(Key<T> other)
            {
                return _height.Equals(other._height) && ReferenceEquals(_element, other._element);
            }

            public override bool Equals(object obj)
            {
                if (ReferenceEquals(null, obj)) return false;
                if (ReferenceEquals(this, obj)) return true;
                return obj is Key<T> && Equals((Key<T>) obj);
            }

            public override int GetHashCode()
            {
                unchecked
                {
                    // RuntimeHelpers.GetHashCode gives the identity hash and ignores any override
                    // on the element, matching the ReferenceEquals test; unchecked lets the
                    // multiplication wrap instead of throwing.
                    return (_height.GetHashCode()*397) ^ RuntimeHelpers.GetHashCode(_element);
                }
            }
        }
        #endregion
    }
}
