namespace RalleTro.WELTERIX.DocEngine
{
	/// <summary>
	///   Предоставляет методы для работы с приложениями к документам внешней системы.
	/// </summary>
	/// <remarks>
	///   Интерфейс должен быть реализован подключаемой внешней системой.
	/// </remarks>
	public interface IAttachmentProvider
	{
		/// <summary>
		/// Every method takes the identifier used by the external system.
		/// </summary>
		AttachmentInfo GetAttachmentInfo(string attachmentIdentifier);

		byte[] GetAttachmentBody(string attachmentIdentifier);

		/// <summary>
		/// The identifier may name an existing attachment to replace; the returned info describes
		/// what was saved.
		/// </summary>
		AttachmentInfo SaveAttachment(string attachmentName, byte[] attachmentBody, string attachementIdentifier);

		void DeleteAttachment(string attachmentIdentifier);

		/// <summary>
		/// Returns false with a message when the attachment is rejected.
		/// </summary>
		bool CheckAttachment(string attachmentName, byte[] attachmentBody, out string errorMessage);

		bool ReloadDocumentAfterChanged { get; }
	}
}
