using System;
using System.Configuration;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using RalleTro.WELTERIX.DocEngine;
using System.Windows.Forms;

namespace Jalmevo.WELTERIX.DocEngine
{
	/// <summary>
	/// Класс, предоставляющий интерфейс работы с определениями инфопотоков.
	/// </summary>
	public class MetaInfoProvider : IMetaInfoProvider
	{
		/// <summary>
		/// Каталог шаблонов печатных форм
		/// </summary>
		public string TemplateFolder
		{
			get
			{
                // Plain concatenation, so a configured directory must begin with a backslash, as
                // the default does.
                return Application.StartupPath + _formsDirectory;
			}
		}

		/// <summary>
		/// Имя каталога с шаблонами документов
		/// </summary>
		private readonly string _formsDirectory = ConfigurationManager.AppSettings["ExternalDocEngine.Forms.DirectoryPath"] ?? @"\Forms";

		/// <summary>
		/// Reads and unpacks the whole archive on every call; nothing is cached. An absent metadata
		/// type gives an empty string, not an error.
		/// </summary>
		public string GetDocumentMetaInfo(string templateHandle, string metaInfoTypeHandle)
		{
			var templateFile = GetTemplateFile(templateHandle);
			var image = File.ReadAllBytes(templateFile);
			return GetTemplateMetaInfo(image, metaInfoTypeHandle);
		}

		public IList<string> GetAllTemplateHandles()
		{
			// Listing all handles is not supported; callers must already know the template handle.
			throw new System.NotSupportedException();
		}

		/// <summary>
		/// Keys are the MetaInfoName values from the catalog, not archive file names.
		/// </summary>
		public IList<string> GetTemplateMetaInfoTypeHandles(string templateHandle)
		{
			var templateFile = GetTemplateFile(templateHandle);
			var image = File.ReadAllBytes(templateFile);
			return GetTemplateMetaInfoTypes(image);
		}

		/// <summary>
		/// Возвращает путь к файлу шаблона печатных форм по хэндлу
		/// </summary>
		/// <param name="templateHandle">хэндл шаблона</param>
		/// <returns>путь к файлу шаблона</returns>
		private string GetTemplateFile(string templateHandle)
		{
			// The message always names .\Forms even when a different directory is configured.
			if (!Directory.Exists(TemplateFolder))
			{
				throw new TemplateException("Отсутствует каталог с формами '.\\Forms'");
			}
			var files = Directory.GetFiles(TemplateFolder);
			// Matches the first file whose name ends with the handle, case-insensitively, so a
			// short handle can match several files and the one returned depends on listing order.
			var templateFile = Array.Find(files, file => file.EndsWith(templateHandle, true, CultureInfo.CurrentCulture));
			if (string.IsNullOrEmpty(templateFile) || !File.Exists(templateFile))
			{
				throw new TemplateException(string.Format("Не найден файл шаблона: {0}", templateHandle));
			}
			return templateFile;
		}

		/// <summary>
		/// Получение значения мета информации из образа шаблона
		/// </summary>
		/// <param name="image">образ шаблона</param>
		/// <param name="metaInfoTypeHandle">тип мета информации</param>
		/// <returns>значение мета информации</returns>
		private static string GetTemplateMetaInfo(byte[] image, string metaInfoTypeHandle)
		{
			var templateImage = TemplateImage.Create(image);
			if (!templateImage.ContentList.ContainsKey(metaInfoTypeHandle))
			{
				return string.Empty;
			}
			return templateImage.ContentList[metaInfoTypeHandle];
		}

		/// <summary>
		/// Получение списка типов мета информаций финального шаблона
		/// </summary>
		/// <param name="image">образ шаблона</param>
		/// <returns>список типов мета информаций</returns>
		private static IList<string> GetTemplateMetaInfoTypes(byte[] image)
		{
			var templateImage = TemplateImage.Create(image);
			return new List<string>(templateImage.ContentList.Keys);
		}
	}
}
