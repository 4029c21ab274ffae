/*
 * Adds nothing to TextImporterBase except a constructor that passes on the template handle, stream
 * and file name.
 */
namespace RalleTro.WELTERIX.DocEngine.Transformation
{
    public abstract class XmlImporterBase: TextImporterBase
    {
        protected XmlImporterBase(string templateHandle, System.IO.Stream source, string sourceFileName) : base(templateHandle, source, sourceFileName)
        {
        }
    }
}
