/*
 * Adds workbook editing to the reader contract: deleting and copying sheets, and saving with an
 * untyped file-format value.
 */
namespace RalleTro.WELTERIX.DocEngine.Transformation.Excel.ExcelImporterBL.ExcelDataManager
{
    public interface IExcelModifier : IExcelReader
    {
        object GetCurrentFileFormat();

        void DeleteSheet(int sheetIndex);

        void CopySheet(object sheet);

        void SaveBook(string filePath, object fileFormat);
    }
}
