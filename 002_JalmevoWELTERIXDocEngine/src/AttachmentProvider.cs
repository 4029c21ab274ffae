/*
 * Implements IAttachmentProvider with nothing behind it: info, body and save calls return null,
 * deletion does nothing, every attachment passes the check, and the document is never reloaded
 * after a change.
 */
using RalleTro.WELTERIX.DocEngine;

namespace Jalmevo.WELTERIX.DocEngine
{
	/// <summary>
	/// Класс, предоставляющий интерфейс работы с вложениями.
	/// </summary>
	public class AttachmentProvider : IAttachmentProvider
	{
		public AttachmentInfo GetAttachmentInfo(string attachmentIdentifier)
		{
			return null;
		}

		public byte[] GetAttachmentBody(string attachmentIdentifier)
		{
			return null;
		}

		public AttachmentInfo SaveAttachment(string attachmentName, byte[] attachmentBody, string attachementId)
		{
			return null;
		}

		public void DeleteAttachment(string attachmentIdentifier)
		{
		}

		public bool CheckAttachment(string attachmentName, byte[] attachmentBody, out string errorMessage)
		{
			// No error text goes with a check that always succeeds.
			errorMessage = null;
			return true;
		}

		public bool ReloadDocumentAfterChanged
		{
			get { return false; }
		}
	}
}
