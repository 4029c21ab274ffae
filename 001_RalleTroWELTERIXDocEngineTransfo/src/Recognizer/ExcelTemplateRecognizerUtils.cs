/*
 * Writes an uploaded Excel image to a uniquely named temp file and opens it with a reader type
 * chosen from configuration. The optional static ExcelFilePreparer, shared by all callers,
 * transforms the bytes first.
 */
using System;
using System.Configuration;
using System.IO;
using RalleTro.WELTERIX.DocEngine.Transformation.Excel.ExcelImporterBL.ExcelDataManager;

namespace RalleTro.WELTERIX.DocEngine.Transformation.Excel.Recognizer
{
    /// <summary>
    /// Класс, содержащий служебные методы
    /// </summary>
    public class ExcelTemplateRecognizerUtils
    {
        /// <summary>
        /// Подготавливает файл перед работой с ним
        /// </summary>
        public static IExcelFilePreparer ExcelFilePreparer { get; set; }

        /// <summary>
        /// Сохраняет файл Excel файл вю временную папку
        /// </summary>
        private static string SaveExcelFileToTmpDirectory(string filename, byte[] documentImage)
        {
            // The name is a fresh GUID with the upload's extension, e.g. "book.xlsx" becomes
            // "<guid>.xlsx" in the temp directory, so concurrent uploads do not share a file.
            string tmpPath = Path.Combine(Path.GetTempPath(), Path.ChangeExtension(Guid.NewGuid().ToString(), Path.GetExtension(filename)));
            File.WriteAllBytes(tmpPath, documentImage);
            return tmpPath;
        }

        /// <summary>
        /// Создает читателя Excel
        /// </summary>
        public static IExcelReader CreateExcelReader(string filename, byte[] documentImage)
        {
            string file = SaveExcelFileToTmpDirectory(
                filename,
                ExcelFilePreparer == null ? documentImage : ExcelFilePreparer.Prepare(documentImage));
            string excelDataManagerType = ConfigurationManager.AppSettings["ExcelDataManagerType"];
            // Without the ExcelDataManagerType setting, the Infragistics-based manager is used.
            // Otherwise the setting names the type, which must implement IExcelReader and have a
            // constructor taking the temp file path.
            Type type = string.IsNullOrEmpty(excelDataManagerType)
                            ? typeof(ExcelInfragisticsDataManager)
                            : Type.GetType(ConfigurationManager.AppSettings["ExcelDataManagerType"], false);
            return (IExcelReader)Activator.CreateInstance(type, file);
        }
    }
}
