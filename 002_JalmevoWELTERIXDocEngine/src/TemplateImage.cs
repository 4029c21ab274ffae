using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using Ionic.Zip;
using RalleTro.WELTERIX.DocEngine;
using Jalmevo.WELTERIX.DocEngine.Model;

namespace Jalmevo.WELTERIX.DocEngine
{
	/// <summary>
	/// Образ шаблона
	/// </summary>
	public class TemplateImage
	{
		/// <summary>
		/// Каталог шаблонов
		/// </summary>
		private const string _catalogFileName = "MetaInfoCatalog.xml";
		
		/// <summary>
		/// словарь с данными из архива
		/// </summary>
		public Dictionary<string, string> ContentList { get; set; }

		/// <summary>
		/// Открыть образ шаблона
		/// </summary>
		/// <param name="image">Образ шаблона</param>
		public static TemplateImage Create(byte[] image)
		{
			var templateImage = new TemplateImage();
			templateImage.Load(image);
			return templateImage;
		}

		/// <summary>
		/// Инициализирует экземпляр класса TemplateImage
		/// </summary>
		private TemplateImage()
		{
		}

		/// <summary>
		/// Заполнить список из байтового представления
		/// </summary>
		/// <param name="image">образ шаблона</param>
		private void Load(byte[] image)
		{
			// Every entry is decoded as UTF-8 text, so binary entries give unusable strings.
			var contentList = ExtractArchiveToDictionary(image);

			// Catalog lookup is by exact entry name, so the catalog must sit at the archive root.
			if (!contentList.ContainsKey(_catalogFileName))
			{
				throw new TemplateException("Архив не содержит файл MetaInfoCatalog.xml");
			}

			MetaInfoCatalog metaInfoCatalog;
			try
			{
				metaInfoCatalog = DeserializeMetaInfoCatalog(contentList[_catalogFileName]);
			}
			catch (Exception ex)
			{
				throw new TemplateException("Ошибка при десериализации файла каталога", ex);
			}

			ContentList = new Dictionary<string, string>();

			// A catalog with no MetaInfo elements leaves the array null and this loop throws
			// NullReferenceException, which is not wrapped.
			foreach (var metaInfo in metaInfoCatalog.MetaInfo)
			{
				if (!contentList.ContainsKey(metaInfo.FileName))
				{
					throw new TemplateException("Архив не содержит файл " + metaInfo.FileName);
				}
				var fileAsString = contentList[metaInfo.FileName].Trim();

				var xmlDocument = new XmlDocument();
				// Null resolver keeps the parse from fetching external DTDs or entities.
				xmlDocument.XmlResolver = null;
				try
				{
					// Parsed only to check the content is well-formed; the trimmed text, not the
					// document, is stored.
					xmlDocument.LoadXml(fileAsString);
				}
				catch (XmlException ex)
				{
					throw new TemplateException("Архив содержит невалидный файл " + metaInfo.FileName, ex);
				}				
				// Add throws if two catalog entries share a MetaInfoName.
				ContentList.Add(metaInfo.MetaInfoName, fileAsString);
			}
		}

		/// <summary>
		/// Преобразует образ заархивированных файлов в словарь, где ключом выступает имя файла
		/// </summary>
		/// <param name="image">образ архива</param>
		/// <returns>Файлы архива в словаре</returns>
		private Dictionary<string, string> ExtractArchiveToDictionary(byte[] image)
		{
			var encoding = Encoding.UTF8;
			var result = new Dictionary<string, string>();

			using (var ms = new MemoryStream(image))
			{
				using (var zip = ZipFile.Read(ms))
				{
					foreach (var entry in zip)
					{
						using (var outputStream = new MemoryStream())
						{
							entry.Extract(outputStream);
							// Rewind after extraction, otherwise the reader starts at the end and
							// reads nothing.
							outputStream.Position = 0;
							using (var sr = new StreamReader(outputStream, encoding))
							{
								var contents = sr.ReadToEnd();
								// Duplicate entry names would make Add throw.
								result.Add(entry.FileName, contents);
							}
						}
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Десериализация каталога метаинформаций из XML
		/// </summary>
		/// <param name="catalogAsXml">каталога метаинформаций в качестве Xml строки</param>
		/// <returns>каталог метаинформаций</returns>
		private static MetaInfoCatalog DeserializeMetaInfoCatalog(string catalogAsXml)
		{
			var serializer = new XmlSerializer(typeof(MetaInfoCatalog));
			using (var reader = new StringReader(catalogAsXml))
			{
				var deserializeResult = serializer.Deserialize(reader);
				// A root element other than MetaInfoCatalog makes Deserialize throw, and Load
				// wraps that as a TemplateException.
				return deserializeResult as MetaInfoCatalog;
			}
		}
	}
}
