/*
 * Renders printable-model pages to PDF and reads the bytes back with iTextSharp's PdfReader. Each
 * test builds Page objects in code and passes them to PrintableDocumentBuilder.BuildPages or
 * PdfDocumentPartialGenerator.Generate. It then checks page count and sizes from the reader, text
 * through Content and Shown, and images as streams whose Subtype is Image. Text is matched as the
 * glyph bytes the content streams hold, not as Unicode characters.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using iTextSharp.text.pdf;
using Jalmevo.WELTERIX.DocEngine.Interaction.ProcessProgress;
using RalleTro.WELTERIX.DocEngine;
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.PrintableModel;
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage3;
using Xunit;
using Font = RalleTro.WELTERIX.DocEngine.Transformation.PDF.PrintableModel.Font;

namespace WELTERIX.DocEngine.Tests.Pdf
{
    public class PdfRenderingTests
    {
        /// <summary>
        /// Shared by every text element; the static constructor makes sure a file for this face
        /// exists in the fonts folder.
        /// </summary>
        private static readonly Font Arial = new Font("Arial", 10, false, false, false);

        /// <summary>
        /// PDFFontFactory reads Windows font files from the fonts folder (~/.fonts under Mono):
        /// put DejaVuSans there as arial.ttf where it is missing.
        /// </summary>
        static PdfRenderingTests()
        {
            var fonts = Environment.GetFolderPath(Environment.SpecialFolder.Fonts);
            Directory.CreateDirectory(fonts);
            // The copy happens only when no arial.ttf exists yet, so a real or earlier copied file
            // is left alone.
            if (!File.Exists(Path.Combine(fonts, "arial.ttf")))
            {
                File.Copy("/usr/share/fonts/truetype/dejavu/DejaVuSans.ttf", Path.Combine(fonts, "arial.ttf"));
            }
        }

        [Fact]
        public void BuildPagesRendersEveryElementWithPageOrientation()
        {
            // Two columns of 40 and 60 and two rows of 20. Only the second row's cells are filled
            // red, and the later check for the red fill operator depends on that.
            var grid = new Grid { Left = 20, Top = 300, Width = 100, Border = BorderType.BOX, BorderWidth = 1, BorderColor = Color.Black };
            grid.ColumnDefinitions.Add(new GridColumnDefinition { Width = 40 });
            grid.ColumnDefinitions.Add(new GridColumnDefinition { Width = 60 });
            for (int r = 0; r < 2; r++)
            {
                var row = new GridRow { Height = 20 };
                for (int c = 0; c < 2; c++)
                {
                    var cell = new GridCell { Border = BorderType.BOX, BorderWidth = 1, BorderColor = Color.Black, Filled = r == 1, FillColor = Color.Red };
                    cell.Contents.Add(TextBox("Ячейка", 0, 0, 60, 20));
                    row.Cells.Add(cell);
                }
                grid.Rows.Add(row);
            }
            var png = new MemoryStream();
            new Bitmap(4, 4).Save(png, ImageFormat.Png);

            var first = new Page();
            first.Elements.Add(TextBox("Привет, мир", 20, 20, 200, 30));
            first.Elements.Add(new FixedTextBox { Text = "123", Font = Arial, FontColor = Color.Black, Left = 20, Top = 60, CellSize = new SizeF(15, 15), CellBorder = BorderType.BOX, CellBorderWidth = 1, Paddings = RectangleF.Empty });
            first.Elements.Add(grid);
            // The first page leaves Orientation unset and is expected to follow the landscape
            // preference. The second forces portrait, so the two pages must come out with swapped
            // proportions.
            var second = new Page { Orientation = PageOrientation.Portrait };
            second.Elements.Add(new Ean13BarCode { Value = "4006381333931", Font = Arial, BarColor = Color.Black, TextColor = Color.Black, Left = 20, Top = 100, Width = 100, Height = 40 });
            second.Elements.Add(new Line { Start = new PointF(0, 0), End = new PointF(100, 0), Left = 20, Top = 150 });
            second.Elements.Add(new RalleTro.WELTERIX.DocEngine.Transformation.PDF.PrintableModel.Rectangle { Filled = true, FillColor = Color.Gray, Left = 20, Top = 160, Width = 50, Height = 20 });
            second.Elements.Add(new BinaryImage { Value = Convert.ToBase64String(png.ToArray()), Left = 20, Top = 200, Width = 40, Height = 40 });
            var preferences = DocumentPreferences.DefaultPreferences;
            preferences.PaperLandscapeOriented = true;

            var target = new MemoryStream();
            new PrintableDocumentBuilder().BuildPages(target, preferences, new[] { first, second }, null);

            var reader = new PdfReader(target.ToArray());
            Assert.Equal(2, reader.NumberOfPages);
            Assert.True(reader.GetPageSizeWithRotation(1).Width > reader.GetPageSizeWithRotation(1).Height);
            Assert.True(reader.GetPageSizeWithRotation(2).Width < reader.GetPageSizeWithRotation(2).Height);
            var content = Content(reader);
            Assert.Contains(Shown(content, "Привет"), content);
            Assert.Contains(Shown(content, "Ячейка"), content);
            // The FixedTextBox text "123" must show its middle digit as a literal string of its
            // own followed by Tj, not only inside a longer string.
            Assert.Contains("(" + Shown(content, "2") + ")Tj", content);
            // In PDF content "1 0 0 rg" sets the fill colour to pure red, which comes from the
            // filled grid cells.
            Assert.Contains("1 0 0 rg", content);
            Assert.Contains(Streams(reader), s => PdfName.Image.Equals(s.Get(PdfName.Subtype)));
        }

        [Fact]
        public void QrCodeIsDrawnFromItsValue()
        {
            var qrCode = new QrCode { Value = "ST00012|Name=ООО Ромашка", Left = 20, Top = 100, Width = 80, Height = 80 };
            var page = new Page();
            page.Elements.Add(qrCode);

            var target = new MemoryStream();
            new PrintableDocumentBuilder().BuildPages(target, DocumentPreferences.DefaultPreferences, new[] { page }, null);

            Assert.Contains(Streams(new PdfReader(target.ToArray())), s => PdfName.Image.Equals(s.Get(PdfName.Subtype)));
            // Decoding the element's own bitmap with ZXing proves the QR image encodes Value
            // exactly, Cyrillic text included.
            Assert.Equal(qrCode.Value, new ZXing.BarcodeReader().Decode((Bitmap)((IImage)qrCode).Image).Text);
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void PartialGeneratorMergesPartsIntoOneDocument(bool inMemory)
        {
            var document = new Document();
            foreach (var text in new[] { "Один", "Два", "Три" })
            {
                var page = new Page();
                page.Elements.Add(TextBox(text, 20, 20, 200, 30));
                document.Pages.Add(page);
            }
            var target = new MemoryStream();
            // The memory-model switch is a global setting, so it is saved and restored in finally.
            // The assembly turns off parallel runs, so no other test sees the temporary value.
            var adaptive = DocEngineConfiguration.Settings.PdfUseAdaptiveMemoryModel;
            DocEngineConfiguration.Settings.PdfUseAdaptiveMemoryModel = inMemory;
            try
            {
                new PdfDocumentPartialGenerator(1).Generate(document, target, new NullProcessProgress());
            }
            finally
            {
                DocEngineConfiguration.Settings.PdfUseAdaptiveMemoryModel = adaptive;
            }

            var reader = new PdfReader(target.ToArray());
            // Three one-page parts must merge into a single three-page document, and finding the
            // last page's text shows the final part was kept.
            Assert.Equal(3, reader.NumberOfPages);
            var content = Content(reader);
            Assert.Contains(Shown(content, "Три"), content);
        }

        private static TextBox TextBox(string text, float left, float top, float width, float height)
        {
            return new TextBox { Text = text, Font = Arial, FontColor = Color.Black, Left = left, Top = top, Width = width, Height = height };
        }

        /// <summary>
        /// The text as a content stream shows it: the glyph ids (from the fonts' ToUnicode maps)
        /// of the Identity-H font as bytes of a literal string.
        /// </summary>
        private static string Shown(string content, string text)
        {
            // Each ToUnicode range entry <glyph><glyph><unicode> gives a pair. When a character
            // appears in several maps, grouping by it keeps the first glyph id found.
            var glyphs = Regex.Matches(content, "<(\\w{4})><\\w{4}><(\\w{4})>").Cast<Match>()
                .GroupBy(m => (char)Convert.ToInt32(m.Groups[2].Value, 16), m => Convert.ToInt32(m.Groups[1].Value, 16))
                .ToDictionary(g => g.Key, g => g.First());
            var shown = new StringBuilder();
            // Each glyph id becomes two chars, high byte first: glyph 0x0128 gives 0x01 and 0x28,
            // and 0x28 is '(' which the next step escapes.
            foreach (var b in text.SelectMany(c => new[] { (char)(glyphs[c] >> 8), (char)(glyphs[c] & 0xFF) }))
            {
                // Bytes that PDF literal strings must escape are written as a backslash plus the
                // sign at the same index of the second string, so a newline byte becomes \n.
                var escape = "\n\r\t\b\f()\\".IndexOf(b);
                shown.Append(escape < 0 ? b.ToString() : "\\" + "nrtbf()\\"[escape]);
            }
            return shown.ToString();
        }

        private static PrStream[] Streams(PdfReader reader)
        {
            // Walks every object number in the cross-reference table and keeps only streams, so
            // page contents, images and font maps are all returned.
            return Enumerable.Range(0, reader.XrefSize).Select(reader.GetPdfObject).OfType<PrStream>().ToArray();
        }

        private static string Content(PdfReader reader)
        {
            // Code page 28591 maps each byte to the char of the same value, so glyph bytes stay
            // comparable with Shown's output. GetStreamBytes returns the data with its filters
            // decoded, which includes the ToUnicode maps Shown reads.
            return string.Concat(Streams(reader).Select(s => Encoding.GetEncoding(28591).GetString(PdfReader.GetStreamBytes(s))));
        }
    }
}
