/*
 * Wraps an XmlDocument so runtime serialization stores it as its XML text under the key xml. On
 * restore, the text is loaded into a new document with external resolution turned off.
 */
using System;
using System.Runtime.Serialization;
using System.Xml;

namespace RalleTro.WELTERIX.DocEngine
{
    [Serializable]
    public class SerializableXmlDocument : ISerializable
    {
        public XmlDocument Document { get; set; }

        public SerializableXmlDocument()
        {
        }

        protected SerializableXmlDocument(SerializationInfo info, StreamingContext context)
        {
            Document = new XmlDocument();
            Document.XmlResolver = null;
            Document.LoadXml(info.GetString("xml"));
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("xml", Document.InnerXml);
        }
    }
}
