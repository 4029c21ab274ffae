/*
 * Base for recognizers that identify an Excel upload by comparing cells with anchor values from an
 * XML identification description, then hand an importer the reader and a template handle.
 * Recognize filters by extension and writes the upload to a temp file through
 * ExcelTemplateRecognizerUtils. Identificate then looks for the first Document whose anchors all
 * match, and its KND and Version feed GetTemplateHandle. Subclasses supply the description through
 * GetIdentificateStream; it is deserialized once per instance and cached.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using RalleTro.WELTERIX.DocEngine.Transformation.Excel.ExcelImporterBL.ExcelDataManager;
using RalleTro.WELTERIX.DocEngine.Transformation.TemplateRecognition;

namespace RalleTro.WELTERIX.DocEngine.Transformation.Excel.Recognizer
{
    /// <summary>
    /// Распознователь шаблонов
    /// </summary>
    public abstract class ExcelTemplateRecognizer : TemplateRecognizerBaseSingle
    {
        /// <summary>
        /// Поле, в котором кэшируется структура, содержащая данные для определения маски вида
        /// </summary>
        private ExcelTemplateIdentification _identificateManager;

        /// <summary>
        /// Возвращает набор данных для идентификации и нахождения в документах определенного вида
        /// </summary>
        public abstract Stream GetIdentificateStream();

        /// <summary>
        /// Возвращает набор данных для идентификации и нахождения в документах определенного вида
        /// </summary>
        private ExcelTemplateIdentification IdentificateManager
        {
            // The cache is kept per instance, so each subclass uses its own stream.
            // A null stream leaves it null, and the stream is read again on the next
            // access.
            get
            {
                if (_identificateManager == null)
                {
                    Stream identificateStream = GetIdentificateStream();
                    var xmlSerializer = new XmlSerializer(typeof(ExcelTemplateIdentification));
                    if (identificateStream != null)
                        _identificateManager = (ExcelTemplateIdentification)xmlSerializer.Deserialize(identificateStream);
                }
                return _identificateManager;
            }
        }

        /// <summary>
        /// Идентифицирует файл
        /// </summary>
        public void Identificate(IExcelReader excelReader, out string knd, out string version)
        {
            //назначаем разумно выглядящие значения по умолчанию
            knd = string.Empty;
            version = string.Empty;
            int pageCount = excelReader.GetSheetsCount();
            ExcelTemplateIdentification manager = IdentificateManager;
            if (manager == null || manager.Document == null)
                return;
            // Sheets are 1-based, so i runs from 1 to pageCount, and with zero sheets both outputs
            // stay empty. Sheets form the outer loop, so the first sheet holding any match
            // decides; on one sheet, documents are tried in description order.
            for (int i = 1; i < pageCount + 1; i++)
            {
                foreach (ExcelTemplateIdentificationDocument identification in manager.Document)
                {
                    bool isDocMatched = true;
                    // All anchors of a document must match on the same sheet i. A document with no
                    // AnchorField elements counts as matched on the first sheet.
                    foreach (ExcelTemplateIdentificationDocumentAnchorField anchorField in identification.AnchorField ?? new ExcelTemplateIdentificationDocumentAnchorField[0])
                    {                      
                        object sheet = excelReader.GetSheet(i);
                        if (sheet == null)
                        {
                            isDocMatched = false;
                            break;
                        }                       
                        object rngDocName = excelReader.GetRange(sheet, anchorField.AnchorPath);
                        if (rngDocName == null)
                        {
                            isDocMatched = false;
                            break;
                        }
                        string sTemplateName = excelReader.GetSingleValue(rngDocName);
                        // The cell text is trimmed and compared ordinally and case-sensitively:
                        // anchor Value "X" matches cell " X " but not "x". A mismatch does not
                        // break, so later anchors are still read, but the document stays
                        // unmatched.
                        if (sTemplateName == null || !anchorField.Value.Equals(sTemplateName.Trim()))
                        {
                            isDocMatched = false;
                        }
                    }
                    if (!isDocMatched)
                        continue;
                    knd = identification.KND;
                    version = identification.Version;
                    return;
                }
            }
        }

        /// <summary>
        /// Возвращает имя файла
        /// </summary>
        protected virtual string GetTemplateHandle(string templateName, string version)
        {
            // For templateName "A" and version "2" this yields "A_2.zip"; an override returning
            // null or empty makes Recognize reject the file.
            return string.Format("{0}_{1}.zip", templateName, version);
        }

        /// <summary>
        /// Выполняет идентификацию маски вида
        /// </summary>
        public override FileImporterBase Recognize(string fileName, byte[] documentImage)
        {
            // Only .xls and .xlsx, in any letter case, are considered; other files get null before
            // any temp file is written.
            if (!Path.GetExtension(fileName).Equals(".xls", StringComparison.CurrentCultureIgnoreCase) &&
                !Path.GetExtension(fileName).Equals(".xlsx", StringComparison.CurrentCultureIgnoreCase))
            {
                return null;
            }
            
            IExcelReader excelReader;
            try
            {
                excelReader = ExcelTemplateRecognizerUtils.CreateExcelReader(fileName, documentImage);
            }
            catch (ExcelNotInstalledException)
            {
                // Without Excel available, the file is not recognized and no exception escapes.
                return null;
            }

            string templateKnd;
            string templateVersion;
            Identificate(excelReader, out templateKnd, out templateVersion);

            if (string.IsNullOrEmpty(templateKnd) || string.IsNullOrEmpty(templateVersion))
            {
                // The temp file written by CreateExcelReader is deleted on each rejection; on
                // success it stays with the reader handed to ExcelImporter.
                excelReader.DeleteFile();
                return null;
            }

            string templateHandle = GetTemplateHandle(templateKnd, templateVersion);

            if (string.IsNullOrEmpty(templateHandle))
            {
                excelReader.DeleteFile();
                return null;
            }

            return new ExcelImporter(templateHandle){ExcelReader = excelReader};
        }
    }
}
