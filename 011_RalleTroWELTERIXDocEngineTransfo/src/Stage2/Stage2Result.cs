/*
 * Carries the printable Document produced by the second stage; the reference is set once in the
 * constructor and exposed read-only.
 */
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.PrintableModel;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage2
{
    internal class Stage2Result
    {
        readonly Document _printableDocument;

        public Stage2Result(Document document)
        {
            _printableDocument = document;
        }

        public Document PrintableDocument
        {
            get { return _printableDocument; }
        }
    }
}
