/*
 * Adds renaming, by attachment identifier, to the attachment provider contract.
 */
namespace RalleTro.WELTERIX.DocEngine
{
    public interface IAttachmentProviderEx: IAttachmentProvider
    {
        void UpdateAttachmentName(string attachmentIdentifier, string attachmentName);
    }
}
