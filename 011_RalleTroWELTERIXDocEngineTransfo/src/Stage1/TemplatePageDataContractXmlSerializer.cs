/*
 * Reads and writes TemplatePage objects as XML with DataContractSerializer, using the same
 * known-type list rule and the same wrapping of SerializationException in TemplateReadException as
 * the JSON variant.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.TemplateModel;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage1
{
	public class TemplatePageDataContractXmlSerializer : ITemplatePageTextSerializer
	{
		/// <summary>
		/// Gathered once per process: every public concrete class in TemplatePage's namespace, so
		/// subtypes in the page tree are accepted by the serializer.
		/// </summary>
		private static readonly Type[] KnownTypes = typeof(TemplatePage).Assembly.GetTypes().Where(
			f => f.Namespace == typeof(TemplatePage).Namespace && f.IsClass && !f.IsAbstract && f.IsPublic).
			ToArray();

		private readonly DataContractSerializer _serializer;

		public TemplatePageDataContractXmlSerializer()
		{
			_serializer = new DataContractSerializer(typeof(TemplatePage), KnownTypes);
		}

		public TemplatePage Deserialize(string content)
		{
			try
			{
				// UTF-8 bytes of the string are what the serializer parses; a failure there
				// becomes TemplateReadException, which TemplatePageConversionProcessor catches.
				using (var memory = new MemoryStream(Encoding.UTF8.GetBytes(content)))
				{
					return (TemplatePage)_serializer.ReadObject(memory);
				}
			}
			catch (SerializationException ex)
			{
				throw new TemplateReadException("Ошибка при десериализации в TemplatePage", ex);
			}
		}

		public void Serialize(TemplatePage templatePage, TextWriter textWriter)
		{
			using (var memoryStream = new MemoryStream())
			{
				_serializer.WriteObject(memoryStream, templatePage);
				// Without this rewind the StreamReader would start at the end of the written XML
				// and copy nothing.
				memoryStream.Seek(0, SeekOrigin.Begin);

				using (var streamReader = new StreamReader(memoryStream))
				{
					const int bufferSize = 4000;
					var buffer = new char[bufferSize];
					int count;
					// The loop stops when ReadBlock returns 0, after the last partial block has
					// been written.
					while ((count = streamReader.ReadBlock(buffer, 0, buffer.Length)) > 0)
					{
						textWriter.Write(buffer, 0, count);
					}
				}
			}
		}
	}
}
