/*
 * Makes an XDocument serializable by storing it under the key xml as GZip-compressed UTF-8 XML
 * without a declaration. The deserialization constructor first reads that byte array. If anything
 * throws, it reads the same entry as a plain XML string instead.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Runtime.Serialization;
using System.Text;
using System.Xml;
using System.Xml.Linq;

namespace RalleTro.WELTERIX.DocEngine
{
    [Serializable]
    public class SerializableXDocument : ISerializable
    {
        public XDocument Document { get; set; }

        public SerializableXDocument()
        { }

        protected SerializableXDocument(SerializationInfo info, StreamingContext context)
        {
	        try
	        {
	            byte[] compresedData = (byte[]) info.GetValue("xml", typeof (byte[]));
	             using (var resource = new MemoryStream(compresedData))
	             {
	                 using (var zip = new GZipStream(resource, CompressionMode.Decompress))
	                 {
	                     resource.Position = 0;
	                     Document = XDocument.Load(zip);
	                 }
	             }
	        }
	        catch (Exception)
	        {
		         // Reached on any failure in the compressed path, such as a string entry instead
		         // of bytes or invalid gzip data. If this parse also fails, the exception
		         // propagates.
		         Document = XDocument.Parse(info.GetString("xml"));
	        }
        }

    	public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            using (var resource = new MemoryStream())
            {
                using (var zip = new GZipStream(resource, CompressionMode.Compress))
                {
                    // The writer is flushed and disposed before the GZipStream closes, so all XML
                    // reaches the compressor.
                    XmlWriter writer = XmlWriter.Create(zip, new XmlWriterSettings()
                    {
                        Encoding = Encoding.UTF8,
                        OmitXmlDeclaration = true
                    });
                    try
                    {
                        Document.Save(writer);
                        writer.Flush();
                    }
                    finally
                    {
                        if (writer != null)
                            ((IDisposable)writer).Dispose();
                    }
                }
                
                // Read after the GZipStream is disposed, because disposal writes the final
                // compressed block and footer; reading earlier would give truncated data.
                info.AddValue("xml", resource.ToArray());
            }
        }
    }
}
