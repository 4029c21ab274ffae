/*
 * Adds stream access to document meta info, selected by template handle and meta info type handle.
 */
using System.IO;

namespace RalleTro.WELTERIX.DocEngine
{
    public interface IMetaInfoStreamProvider : IMetaInfoProvider
    {
        Stream GetDocumentMetaInfoStream(string templateHandle, string metaInfoTypeHandle);
    }
}
