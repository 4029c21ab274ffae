/*
 * Picks the storage handle of the template for an uploaded tax document. File names with a fixed
 * prefix map directly to template "112", version "4.01". Other files are parsed as XML or text,
 * depending on their extension or content, to read the KND and VersForm parameters. The handle
 * joins name and version as "name_version.zip". An empty string means no template was recognized,
 * and a parsing failure is rethrown as TemplateNotRecognizedException.
 */
namespace Jalmevo.WELTERIX.DocEngineProviders
{
    using System;
    using System.IO;
    using RalleTro.WELTERIX.DocEngine.Transformation.FnsTxt;
    using RalleTro.WELTERIX.DocEngine.Transformation.TemplateRecognition;
    using Jalmevo.WELTERIX.KndVersionIdentification;

    /// <summary>
    /// Класс распознавания шаблонов для документов ФНС разных форматов.
    /// </summary>
    public class TemplateRecognizer : TextTemplateRecognizerBase
    {
        /// <summary>
        /// Распознает шаблон для файла.
        /// </summary>
        /// <param name="fileName">Имя файла.</param>
        /// <param name="documentImage">Содержимое файла.</param>
        /// <returns></returns>
        protected override string GetTemplateHandle(string fileName, byte[] documentImage)
        {
            string templateName;
            string version;
            
            // A null file name skips the prefix check, and Path.GetExtension then returns null, so
            // the content check below decides.
            if (!string.IsNullOrEmpty(fileName) && fileName.StartsWith("UU_MISFAKT_"))
            {
                templateName = "112";
                version = "4.01";
            }
            else
            {
                string ext = Path.GetExtension(fileName);

                bool isXml = false;
                bool isFnsTxt = String.Equals(".txt", ext, StringComparison.OrdinalIgnoreCase);
                bool isFnsXml = String.Equals(".xml", ext, StringComparison.OrdinalIgnoreCase);

                // Files whose extension is neither .txt nor .xml are sniffed by content, and
                // anything that is not XML is rejected at once without parsing.
                if (!isFnsXml && !isFnsTxt)
                {
                    isXml = IdentificationUtils.IsXml(documentImage);
                    if (!isXml)
                    {
                        return string.Empty;
                    }
                }

                // A .txt file is parsed as text (isXml stays false), while a .xml extension or
                // sniffed XML content is parsed as XML.
                isXml = isXml || isFnsXml;

                GetTemplateNameAndVersion(documentImage, isXml, out templateName, out version);
            }
            // Both parts are required, so a missing KND or version gives an empty handle rather
            // than a malformed name.
            if (string.IsNullOrEmpty(templateName) || string.IsNullOrEmpty(version))
            {
                return string.Empty;
            }

            return GetTemplateHandle(templateName, version);
        }

        /// <summary>
        /// Метод определяет хендл шаблона в зависимости от его имени и версии.
        /// </summary>
        /// <param name="templateName">формат шаблона.</param> 
        /// <param name="version">версия шаблона.</param>  
        /// <returns>хэндл шаблона в хранилище.</returns>
        protected virtual string GetTemplateHandle(string templateName, string version)
        {
            // For example, templateName "112" and version "4.01" yield "112_4.01.zip".
            return string.Format("{0}_{1}.zip", templateName, version);
        }

        /// <summary>
        /// Метод возвращает имя шаблона и его версию.
        /// </summary>
        /// <param name="fileBody">Тело файла.</param>
        /// <param name="isXml">Признак того что файл xml.</param>
        /// <param name="resultKND">КНД формы.</param>
        /// <param name="resultFormatVersion">Версия формата.</param>
        public static void GetTemplateNameAndVersion(byte[] fileBody, bool isXml, out string resultKND, out string resultFormatVersion)
        {
            // Both outputs start as null, so every early return below leaves the caller with an
            // unrecognized result.
            resultKND = null;
            resultFormatVersion = null;
            KndVersionIdentificateManager.DocumentStructure doc = null;

            try
            {
                doc = KndVersionIdentificateManager.Instance.GetDocumentStructure(fileBody, isXml);
            }
            catch (Exception ex)
            {
                // Any parser error is surfaced as a recognition failure carrying the original
                // message.
                throw new TemplateNotRecognizedException(ex.Message);
            }
            if (doc.Definition == null)
            {
                return;
            }
            string knd = doc.GetParamValue("KND");
            if (string.IsNullOrEmpty(knd))
            {
                return;
            }
            string formatVersion = doc.GetParamValue("VersForm");
            if (string.IsNullOrEmpty(formatVersion))
            {
                return;
            }
            // The outputs are set together, only after both values are found, so a partial result
            // is never returned.
            resultKND = knd;
            resultFormatVersion = formatVersion;
        }
    }
}
