/*
 * Records transformation problems as PrintableExportError entries in a TransformationProtocol's
 * error list, then derives the protocol status from that list. The registrar keeps a current
 * printable page name that the three-argument registration methods stamp onto each entry.
 * Registration does nothing when no protocol was given. SetProtocolStatus should run after all
 * registrations, because it reads the error count only at the moment it is called.
 */
namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF
{
    public class ErrorRegistrar
    {
        private string _printablePageFileName = "";
        public ErrorRegistrar(TransformationProtocol protocol)
        {
            _transformationProtocol = protocol;
        }
        private TransformationProtocol _transformationProtocol;
        private TransformationProtocol TransformationProtocol
        {
            get { return _transformationProtocol; }
        }
        /// <summary>
        /// Set this before registering so entries carry the page being processed; the explicit-page
        /// overload ignores it.
        /// </summary>
        public string PrintablePageFileName
        {
            get { return _printablePageFileName; }
            set{_printablePageFileName = value;}
        }
        internal void RegisterError(string errorTitle, string errorDescription, string errorSource)
        {
            RegisterError(errorTitle, errorDescription, errorSource, PrintablePageFileName);
        }

        internal void RegisterError(string errorTitle, string errorDescription, string errorSource, string printablePageFileName)
        {
            // write errors in protocol with Title, Description, Source and PrintablePage (if known)
            if (this.TransformationProtocol != null)
            {
                var error = new PrintableExportError(errorTitle);
                error.ErrorDescription = errorDescription;
                error.Source = errorSource;
                // Even these warnings are counted by SetProtocolStatus, so one registered warning
                // makes the status Failure.
                error.ErrorType = PrintableExportErrorType.PrintableAnnotationWarning;
                error.PrintablePageFile = printablePageFileName;
                this.TransformationProtocol.Errors.Add(error);
            }
        }
        /// <summary>
        /// Same as RegisterError, but tags the entry as a document error and always uses the
        /// current PrintablePageFileName.
        /// </summary>
        internal void RegisterDisplayableError(string errorTitle, string errorDescription, string errorSource)
        {
            if (this.TransformationProtocol != null)
            {
                var error = new PrintableExportError(errorTitle);
                error.ErrorDescription = errorDescription;
                error.Source = errorSource;
                error.ErrorType = PrintableExportErrorType.PrintableDocumentError;
                error.PrintablePageFile = PrintablePageFileName;
                this.TransformationProtocol.Errors.Add(error);
            }
        }

        /// <summary>
        /// The status is Failure when one or more errors exist, for example a single warning, and
        /// Ok when there are none.
        /// </summary>
        internal void SetProtocolStatus()
        {
            // sets the status of the protocol. if errors are existing, the protocol status must be failure, otherwise it is ok.
            if (this.TransformationProtocol.Errors.Count > 0)
            {
                this.TransformationProtocol.Status = TransformationStatus.Failure;
            }
            else
            {
                this.TransformationProtocol.Status = TransformationStatus.Ok;
            }
        }

    }
}
