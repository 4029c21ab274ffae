/*
 * Pairs one XmlRepresentation with the printable pages parsed from its template. PdfExporter
 * builds one of these per representation in Stage 1 and passes the list to the Stage 2 model
 * builder. Both values are fixed at construction.
 */
namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage1 {
    using System.Collections.Generic;

    internal class Stage1Result {
        private readonly IList<PrintableWpfPage> _printableWpfPages;
        private readonly XmlRepresentation _representation;

        public Stage1Result(XmlRepresentation representation, IList<PrintableWpfPage> printableWpfPages) {
            this._representation = representation;
            this._printableWpfPages = printableWpfPages;
        }

        public IList<PrintableWpfPage> PrintableWpfPages {
            get { return this._printableWpfPages; }
        }

        public XmlRepresentation Representation {
            get { return this._representation; }
        }
    }
}
