using System.IO;
using System.Linq;
using Jalmevo.WELTERIX.DocEngine.Interaction.ProcessProgress;
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.PrintableModel;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage3
{
    /// <summary>
    /// Renders the document in parts of pagesPerPart pages, each into a temporary stream, and
    /// appends each part to the target stream as soon as it is rendered. Each part gets an equal
    /// share of the progress.
    /// </summary>
    internal class PdfDocumentPartialGenerator : IPdfDocumentGenerator
    {
        private readonly int _pagesPerPart;
        private readonly IPrintableDocumentBuilder _builder = new PrintableDocumentBuilder();
        private readonly ITempFileCreator _tempFileCreator = new TempFileCreator();

        public PdfDocumentPartialGenerator(int pagesPerPart)
        {
            _pagesPerPart = pagesPerPart;
        }

        public void Generate(Document document, Stream targetStream, IProcessProgress partialProgress)
        {
            var parts = document.Pages
                .Select((page, index) => new { page, index })
                .GroupBy(p => p.index / _pagesPerPart, p => p.page)
                .Select(g => g.ToList())
                .ToList();
            var progress = new EqualProcessProgressAggregator(partialProgress ?? new NullProcessProgress(), parts.Count);

            using (var merger = new PdfDocumentMerger(targetStream))
            {
                foreach (var part in parts)
                {
                    using (var tempStream = _tempFileCreator.CreateTempFile(part.Count))
                    {
                        var stream = tempStream.GetStream();
                        _builder.BuildPages(stream, document.Preferences, part, progress.CreateProgressPart());
                        stream.Position = 0;
                        merger.AppendDocument(stream);
                    }
                }
            }
        }
    }
}
