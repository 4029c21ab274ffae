using System.Xml;

namespace RalleTro.WELTERIX.DocEngine
{
    /// <summary>
    /// Документ, который можно сериализовать в XML.
    /// </summary>
    public interface ISerializableDocument
    {
        /// <summary>
        /// Writes through the caller's writer; the caller owns it and disposes of it.
        /// </summary>
        void SerializeToXml(XmlWriter writer);
    }
}
