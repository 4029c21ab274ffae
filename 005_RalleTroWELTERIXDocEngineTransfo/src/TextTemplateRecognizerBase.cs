/*
 * Chooses an importer for a file. The subclass maps the file name and bytes to a template handle,
 * the template's meta-info type handles pick the importer class, and the template's properties
 * supply the importer options. The meta-info provider is fetched on first use and then cached. An
 * empty handle yields null, while a handle carrying none of the four checked import types throws.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using RalleTro.WELTERIX.DocEngine.Transformation.TemplateRecognition;

namespace RalleTro.WELTERIX.DocEngine.Transformation.FnsTxt
{
    /// <summary>
    /// Базовый класс для распознавания шаблонов обработки текстовых файлов (FnsTxt).
    /// </summary>
    public abstract class TextTemplateRecognizerBase : TemplateRecognizerBaseSingle
    {
        /// <summary>
        /// Property name looked up in the template properties to enable partial import.
        /// </summary>
        public const string TextImporterOption_PartialImport = "Импорт.Настройки.ВыборочныйИмпорт";

		protected abstract string GetTemplateHandle(string fileName, byte[] documentImage);

        private IMetaInfoProvider metaInfoProvider;
        private IMetaInfoProvider MetaInfoProvider
        {
            get
            {
                return metaInfoProvider ??
                       (metaInfoProvider = MetaInfoProviderFactory.GetInstance().GetProvider());
            }
        }

		/// <summary>
		/// Распознает шаблон, которому соответствует переданный файл.
		/// </summary>
		/// <param name="fileName">Имя файла для распознавания.</param>
		/// <param name="documentImage">Содержимое файла для распознавания.</param>
		/// <returns>Обработчик, соответствующий заданному файлу.</returns>
		public override FileImporterBase Recognize(string fileName, byte[] documentImage)
        {
			var templateHandle = GetTemplateHandle(fileName, documentImage);

			// No template was recognized, so null is returned instead of throwing.
			if (string.IsNullOrEmpty(templateHandle))
			{
				return null;
			}

            // The checks below run in this order, so a template that declares several import types
            // gets the first match: FnsXml, then FnsTxt, then CSV, then PfrTxt.
            IList<string> templateMetaInfoTypes = MetaInfoProvider.GetTemplateMetaInfoTypeHandles(templateHandle);
            TextImporterOptions options = GetImporterOptions(templateHandle);

            FileImporterBase result = null;

            // если найдена метаинформация для преобразования формата ФНС XML
            if (templateMetaInfoTypes.Contains("fnsxml-import"))
            {
                // Each importer gets its own in-memory stream over the given byte array.
                result = new RalleTro.WELTERIX.DocEngine.Transformation.FnsXml.FnsXmlImporter(templateHandle, options, new MemoryStream(documentImage), fileName);
            }
            else if (templateMetaInfoTypes.Contains("fnstxt-import"))
            {
                result = new FnsTxtImporter(templateHandle, options, new MemoryStream(documentImage), fileName);
            }
            else if (templateMetaInfoTypes.Contains("csv-import"))
            {
                result = new CsvImporter(templateHandle, options, new MemoryStream(documentImage), fileName);
            }
            else if (templateMetaInfoTypes.Contains("pfrtxt-import"))
            {
                result = new RalleTro.WELTERIX.DocEngine.Transformation.FnsXml.PfrTxtImporter(templateHandle, options, new MemoryStream(documentImage), fileName);
            }

            if (result == null)
            {
                // A recognized template without any of these types counts as a meta-info error,
                // not as a recognition miss.
                throw new IncorrectMetaInfoException(String.Format("В шаблоне {0} не найдена метаинформация для импорта", templateHandle));
            }

            return result;
        }
    
        private TextImporterOptions GetImporterOptions(string templateHandle)
        {
            // Both options start off; only PartialImport can be changed from the template
            // properties, and UseThroughImportIfPossible stays false here.
            var options = new TextImporterOptions()
                              {
                                  PartialImport = false,
                                  UseThroughImportIfPossible = false
                              };

            // получение метаинформации процесса для настроек

            string templatePropertiesXml = MetaInfoProvider.GetDocumentMetaInfo(templateHandle, "properties");

			// Missing or empty properties keep the defaults.
			if (!string.IsNullOrEmpty(templatePropertiesXml))
            {
                var templatePropertiesMetaInfo = new TemplateProperties.MetaInfo.TemplatePropertiesMetaInfo();
                templatePropertiesMetaInfo.Initialize(templatePropertiesXml);

                string partialImport = templatePropertiesMetaInfo.GetProperty(TextImporterOption_PartialImport);
                bool boolValue;
                // Only a value that bool.TryParse accepts, such as "true" or "False", changes the
                // option; any other text keeps it false.
                if (!string.IsNullOrEmpty(partialImport) && bool.TryParse(partialImport, out boolValue))
                {
                    options.PartialImport = boolValue;
                }
            }

            return options;
        }
    }
}
