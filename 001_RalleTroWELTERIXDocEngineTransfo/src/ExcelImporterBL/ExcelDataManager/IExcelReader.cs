/*
 * Reads a workbook through untyped handles: a sheet from GetSheet is passed to GetRange, and the
 * range it returns is passed to the value and size queries.
 */
namespace RalleTro.WELTERIX.DocEngine.Transformation.Excel.ExcelImporterBL.ExcelDataManager
{
    public interface IExcelReader
    {
        int GetSheetsCount();

        object GetSheet(int sheetIndex);

        int GetRowsCountOnSheet(object workSheet);

        string GetSheetName(object workSheet);

        /// <summary>
        /// There are two overloads: one takes a span between two cell references, the other a
        /// single cell.
        /// </summary>
        object GetRange(object workSheet, string rangeStart, string rangeEnd);

        object GetRange(object workSheet, string cell);

        object[,] GetRangeValues(object range);

        int GetRowsCount(object range);

        int GetColumnsCount(object range);

        string GetSingleValue(object range);

        void Close();

        void DeleteFile();
    }
}
