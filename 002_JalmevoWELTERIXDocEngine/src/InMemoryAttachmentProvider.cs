/*
 * Keeps attachments in a concurrent dictionary held by this instance and keyed by identifier, so
 * its contents last only as long as the instance. Each entry stores the body alongside its info in
 * a private subclass of AttachmentInfo. Saving creates or overwrites an entry, and reading info or
 * body looks it up and yields null when the id is absent. Deleting removes the entry.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using RalleTro.WELTERIX.DocEngine;

namespace Jalmevo.WELTERIX.DocEngine
{
	/// <summary>
	/// Класс, предоставляющий функциональность по работе с вложениями для тестов
	/// </summary>
	public class InMemoryAttachmentProvider : IAttachmentProvider
	{
		/// <summary>
		/// Вложения, сохраненные в памяти
		/// </summary>
		private readonly IDictionary<string, ExtendedAttachmentInfo> _attachmentInfos =
			new ConcurrentDictionary<string, ExtendedAttachmentInfo>();

		public AttachmentInfo GetAttachmentInfo(string attachmentIdentifier)
		{
			ExtendedAttachmentInfo attachmentInfo;
			_attachmentInfos.TryGetValue(attachmentIdentifier, out attachmentInfo);
			return attachmentInfo;
		}

		public byte[] GetAttachmentBody(string attachmentIdentifier)
		{
			ExtendedAttachmentInfo attachmentInfo;
			_attachmentInfos.TryGetValue(attachmentIdentifier, out attachmentInfo);
			// The body is the stored Image, or null when no entry has this id.
			return attachmentInfo == null ? null : attachmentInfo.Image;
		}

		public AttachmentInfo SaveAttachment(string attachmentName, byte[] attachmentBody, string attachementId)
		{
			// A null or empty id gets a fresh GUID of 32 hex digits without dashes (format "N"),
			// so each save without an id adds a new entry.
			if (string.IsNullOrEmpty(attachementId))
			{
				attachementId = System.Guid.NewGuid()
					.ToString("N");
			}
			var attachmentInfo = new ExtendedAttachmentInfo
			{
				AttachmentIdentifier = attachementId,
				FileName = attachmentName,
				Image = attachmentBody,
				Size = attachmentBody.Length.ToString(),
				Volume = attachmentBody.Length
			};
			// Indexer assignment replaces any attachment saved earlier under the same id.
			_attachmentInfos[attachementId] = attachmentInfo;
			return attachmentInfo;
		}

		public void DeleteAttachment(string attachmentIdentifier)
		{
			if (_attachmentInfos.ContainsKey(attachmentIdentifier))
			{
				_attachmentInfos.Remove(attachmentIdentifier);
			}
		}

		public bool CheckAttachment(string attachmentName, byte[] attachmentBody, out string errorMessage)
		{
			errorMessage = null;
			return true;
		}

		public bool ReloadDocumentAfterChanged
		{
			get { return false; }
		}

		/// <summary>
		/// Информация об аттачменте с телом
		/// </summary>
		private class ExtendedAttachmentInfo : AttachmentInfo
		{
			public byte[] Image { get; set; }
		}
	}
}
