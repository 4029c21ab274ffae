using System.Threading.Tasks;

namespace RalleTro.WELTERIX.DocEngine
{
    /// <summary>
    /// Asynchronous operations on a single attachment, identified by its identifier string.
    /// </summary>
    public interface IAttachmentAsyncProvider
    {
        /// <summary>
        /// Получить информацию о вложении.
        /// </summary>
        /// <param name="providerName">Для LaunchView.</param>
        Task<AttachmentInfo> GetAttachmentInfo(string attachmentIdentifier, string providerName);

        /// <summary>
        /// Удалить вложение.
        /// </summary>
        /// <param name="providerName">Для LaunchView.</param>
        Task DeleteAttachment(string attachmentIdentifier, string providerName);

        /// <summary>
        /// Переименовать вложение.
        /// </summary>
        /// <param name="providerName">Для LaunchView.</param>
        Task UpdateAttachmentName(string attachmentIdentifier, string attachmentName, string providerName);
    }
}
