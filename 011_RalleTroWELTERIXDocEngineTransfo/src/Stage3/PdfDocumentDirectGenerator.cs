using System.IO;
using Jalmevo.WELTERIX.DocEngine.Interaction.ProcessProgress;
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.PrintableModel;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage3
{
    /// <summary>
    /// Renders all pages of the document straight into the target stream in one pass.
    /// </summary>
    internal class PdfDocumentDirectGenerator : IPdfDocumentGenerator
    {
        private readonly IPrintableDocumentBuilder _builder = new PrintableDocumentBuilder();

        public void Generate(Document document, Stream targetStream, IProcessProgress partialProgress)
        {
            _builder.BuildPages(targetStream, document.Preferences, document.Pages, partialProgress);
        }
    }
}
