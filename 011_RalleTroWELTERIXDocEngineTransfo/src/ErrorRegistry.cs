/*
 * Collects transformation errors into a TransformationProtocol supplied at construction and
 * derives the protocol status from them. The shorter RegisterError overloads fill in the current
 * PrintablePageFileName and the Unknown error type, then call the full overload. That overload
 * appends one PrintableExportError to the protocol's Errors list, which SetProtocolStatus and
 * HasErrors later read.
 */
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.PrintableModel;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF
{
	public class ErrorRegistry
	{
		#region Properties

		private TransformationProtocol TransformationProtocol { get; set; }
		public string PrintablePageFileName { get; set; }
		#endregion
		#region Constructors

		public ErrorRegistry(TransformationProtocol protocol)
		{
			// Empty until a caller sets it; the three-argument RegisterError stamps whatever value
			// it holds at call time onto each error.
			PrintablePageFileName = "";
			TransformationProtocol = protocol;
		}
		#endregion
		#region Methods

		#region internal methods

		internal void RegisterError(string errorTitle, string errorDescription, string errorSource)
		{
			RegisterError(errorTitle, errorDescription, errorSource, PrintablePageFileName, PrintableExportErrorType.Unknown);
		}

		internal void RegisterError(string errorTitle, string errorDescription, string errorSource, string printablePageFileName)
		{
			RegisterError(errorTitle, errorDescription, errorSource, printablePageFileName,
							 PrintableExportErrorType.Unknown);
		}

		internal void RegisterError(string errorTitle, string errorDescription, string errorSource, string printablePageFileName,
							 PrintableExportErrorType errorType)
		{
			// Without a protocol, errors are dropped silently rather than throwing.
			if (null == TransformationProtocol)
			{
				return;
			}

			TransformationProtocol.Errors.Add(new PrintableExportError(errorTitle)
			{
				ErrorDescription = errorDescription,
				Source = errorSource,
				PrintablePageFile = printablePageFileName,
				ErrorType = errorType
			});
		}

		internal void SetProtocolStatus()
		{
			// Any recorded error sets the status to TransformationFail; an empty list gives
			// TransformationOK.
			if (TransformationProtocol.Errors.Count > 0)
			{
				TransformationProtocol.Status = TransformationStatus.TransformationFail;
				return;
			}

			TransformationProtocol.Status = TransformationStatus.TransformationOK;
		}

		internal bool HasErrors()
		{
			// A null protocol or a null error list counts as no errors.
			return (null != TransformationProtocol && null != TransformationProtocol.Errors && TransformationProtocol.Errors.Count > 0);
		}

		#endregion
		#endregion
	}
}
