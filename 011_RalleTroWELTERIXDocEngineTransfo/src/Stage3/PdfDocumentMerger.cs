/*
 * Concatenates PDF documents from streams into one target stream with iTextSharp's PdfCopy. The
 * first appended document fixes the page size and opens the writer. Each later call copies all of
 * a source's pages in order. Appending and closing both run inside RenderPdfCriticalSection, and
 * Dispose closes the writer but leaves the target stream open.
 */
namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage3 {
    using System;
    using System.IO;

    using iTextSharp.text;
    using iTextSharp.text.pdf;

    public class PdfDocumentMerger : IDisposable {
        private Stream _targetStream;
        private Document _pdfDocument;
        private PdfCopy _writer;
        private bool _disposed;

        public PdfDocumentMerger(Stream targetStream) {
            if (targetStream == null) {
                throw new ArgumentNullException("targetStream");
            }

            this._targetStream = targetStream;
        }

        public void AppendDocument(Stream stream) {
            using (var section = new RenderPdfCriticalSection()) {
                section.Enter();

                if (this._disposed) {
                    throw new ObjectDisposedException(null);
                }

                var pdfReader = new PdfReader(stream);

                if (this._pdfDocument == null) {
                    // The document is created lazily from the size of the first source's page 1,
                    // so a merger that never receives a document writes nothing.
                    this._pdfDocument = new Document(pdfReader.GetPageSizeWithRotation(1));
                    this._writer = new PdfCopy(this._pdfDocument, this._targetStream);

                    // With CloseStream off, closing the writer in Dispose leaves the target stream
                    // open for its owner.
                    this._writer.CloseStream = false;
                    this._pdfDocument.Open();
                }

                int n = pdfReader.NumberOfPages;
                for (int page = 1; page <= n; page++) {
                    PdfImportedPage pdfImportedPage = this._writer.GetImportedPage(pdfReader, page);
                    this._writer.AddPage(pdfImportedPage);
                }

                // Releases the reader's data held by the writer once all of its pages have been
                // copied.
                this._writer.FreeReader(pdfReader);

                this._writer.Flush();
            }
        }

        ~PdfDocumentMerger() {
            this.Dispose(false);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// When called from the finalizer, disposing is false, so the writer is not closed and the
        /// references are only cleared. After disposal, AppendDocument throws
        /// ObjectDisposedException.
        /// </summary>
        protected void Dispose(bool disposing) {
            if (this._disposed) {
                return;
            }

            if (disposing && this._writer != null) {
                using (var section = new RenderPdfCriticalSection()) {
                    section.Enter();
                    this._writer.Close();
                }

                this._writer = null;
            }

            this._pdfDocument = null;
            this._writer = null;
            this._targetStream = null;

            this._disposed = true;
        }

        public void Dispose() {
            this.Dispose(true);
        }
    }
}
