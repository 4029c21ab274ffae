using RalleTro.WELTERIX.DocEngine.Transformation.TemplateRecognition;
using RalleTro.WELTERIX.DocEngine.Transformation.Excel.ExcelImporterBL.ExcelDataManager;

namespace RalleTro.WELTERIX.DocEngine.Transformation.Excel.Recognizer
{
    /// <summary>
    /// Распознаватель файлов Excel с данным вида
    /// </summary>
    public class ExcelFixedFieldTemplateRecognizer : TemplateRecognizerBaseSingle
    {
        /// <summary>
        /// Путь в ячейки, значение которой должно соответствовать маске данного вида
        /// </summary>
        private const string _fixedFieldPath = "A1";

        /// <summary>
        /// Путь в ячейки, значение которой должно соответствовать маске данного вида
        /// </summary>
        protected virtual string FixedFieldPath
        {
            // A subclass can override the property to point at another anchor cell. The constant
            // itself cannot change.
            get { return _fixedFieldPath; }
        }

        /// <summary>
        /// Анализирует файл на соответствие данному виду
        /// </summary>
        public override FileImporterBase Recognize(string fileName, byte[] documentImage)
        {
            // The reader writes a temporary copy of the file, and no branch of this method deletes
            // it.
            IExcelReader excelReader = ExcelTemplateRecognizerUtils.CreateExcelReader(fileName, documentImage);
            object sheet = excelReader.GetSheet(1);
            if (sheet == null)
            {
                return null;
            }      
            object rngDocName = excelReader.GetRange(sheet, FixedFieldPath);
            if (rngDocName == null)
            {
                return null;
            }      
            string sTemplateName = excelReader.GetSingleValue(rngDocName);
            // Whitespace-only text counts as unrecognised. Otherwise the raw cell text, without
            // trimming, becomes the template name.
            if (string.IsNullOrWhiteSpace(sTemplateName))
            {
                return null;
            }
            return new ExcelImporter(sTemplateName){ExcelReader = excelReader};
        }
    }
}
