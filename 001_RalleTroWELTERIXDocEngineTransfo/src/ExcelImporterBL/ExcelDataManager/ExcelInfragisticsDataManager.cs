using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Infragistics.Documents.Excel;

namespace RalleTro.WELTERIX.DocEngine.Transformation.Excel.ExcelImporterBL.ExcelDataManager
{
    /// <summary>
    /// The whole workbook is loaded into memory by the library, with no Excel process involved, so
    /// Close has nothing to release.
    /// </summary>
    public class ExcelInfragisticsDataManager : ExcelReaderBase
    {
        private readonly Workbook _workbook;
        private readonly string _filePath;
        
        public ExcelInfragisticsDataManager(string filePath)
        {
            _filePath = filePath;
            // R1C1 mode is switched on right after loading, and it determines how the address
            // strings passed to GetRegion are read.
            _workbook = Workbook.Load(filePath);
			// Включаем нотацию прямоугольников. Так удобнее другие относительные ссылки указывать при обращении к ячейкам.
            _workbook.CellReferenceMode = CellReferenceMode.R1C1;           
        }

        /// <summary>
        /// Получить количество листов в документе.
        /// </summary>
        public override int GetSheetsCount()
        {
            return _workbook.Worksheets.Count;
        }
        
        /// <summary>
        /// Получить лист
        /// </summary>
        /// <param name="sheetIndex">Номер листа</param>
        public override object GetSheet(int sheetIndex)
        {
            // Callers pass Excel-style 1-based numbers while the collection is 0-based, so
            // sheetIndex 1 reads Worksheets[0] and 0 throws.
            return _workbook.Worksheets[sheetIndex - 1];
        }

        /// <summary>
        /// Получить количество строк на листе
        /// </summary>
        /// <param name="workSheet">Лист, загруженный с помощью метода GetSheet</param>
        /// <returns>Количество строк на листе</returns>
        public override int GetRowsCountOnSheet(object workSheet)
        {
            var worksheet = workSheet as Worksheet;
            if (worksheet == null)
            {
                throw new ArgumentException("workSheet не является экземляром типa Infragistics.Documents.Excel.Worksheet", "workSheet");
            }
            // This is the LINQ count of the rows the collection enumerates, not the index of the
            // last used row.
            return worksheet.Rows.Count();
        }

        /// <summary>
        /// Получить имя лист
        /// </summary>
        /// <param name="workSheet">Лист, загруженный с помощью метода GetSheet</param>
        /// <returns>Возвращает имя листа</returns>
        public override string GetSheetName(object workSheet)
        {
            var worksheet = workSheet as Worksheet;
            if (worksheet == null)
            {
                throw new ArgumentException("workSheet не является экземляром типa Infragistics.Documents.Excel.Worksheet", "workSheet");
            }
            return worksheet.Name;
        }

        /// <summary>
        /// Получение диапазона данных из листа
        /// </summary>
        /// <param name="workSheet">Лист, загруженный с помощью метода GetSheet</param>
        /// <param name="rangeStart">Начало диапазона в формате A-1</param>
        /// <param name="rangeEnd">Конец диапазона в формате A-1</param>
        /// <returns>Диапазон данных</returns>
        public override object GetRange(object workSheet, string rangeStart, string rangeEnd)
        {
            var worksheet = workSheet as Worksheet;
            if (worksheet == null)
            {
                throw new ArgumentException("workSheet не является экземляром типa Infragistics.Documents.Excel.Worksheet", "workSheet");
            }
            // The corners are joined as "start:end" and parsed in the workbook's reference mode.
            return worksheet.GetRegion(string.Format("{0}:{1}", rangeStart, rangeEnd));
        }

        /// <summary>
        /// Получение диапазона данных из листа
        /// </summary>
        /// <param name="workSheet">Лист, загруженный с помощью метода GetSheet</param>
        /// <param name="cell">Диапазон в формате A-1</param>
        /// <returns>Диапазон данных</returns>
        public override object GetRange(object workSheet, string cell)
        {
            // A single cell is a region whose two corners are the same cell.
            return GetRange(workSheet, cell, cell);
        }

        /// <summary>
        /// Получить значение диапазона
        /// </summary>
        /// <param name="range">диапазона, начиная с A1</param>
        /// <returns>Значение диапазона в формате [,], где индекс 0 - это строка. 1 - это столбец. Значения с 1. Значения смещены.</returns>
        public override object[,] GetRangeValues(object range)
        {
            var worksheetRegion = range as WorksheetRegion;
            if (worksheetRegion == null)
            {
                throw new ArgumentException("worksheetRegion не является экземляром типa Infragistics.Documents.Excel.WorksheetRegion", "range");
            }
            // One extra row and column are allocated so the data sits 1-based, like Excel's
            // Value2, with index 0 left empty. For rows 4..6 and columns 2..3 the array is [5,4],
            // with values at [1..3,1..2].
            var result = new object[worksheetRegion.LastRow - worksheetRegion.FirstRow + 2, worksheetRegion.LastColumn - worksheetRegion.FirstColumn + 2];
            for (var columnIndex = worksheetRegion.FirstColumn; columnIndex <= worksheetRegion.LastColumn; columnIndex++)
            {
                for (var rowIndex = worksheetRegion.FirstRow; rowIndex <= worksheetRegion.LastRow; rowIndex++)
                {
                    result[rowIndex - worksheetRegion.FirstRow + 1, columnIndex - worksheetRegion.FirstColumn + 1] = worksheetRegion.Worksheet.Rows[rowIndex].Cells[columnIndex].Value;
                }
            }
            return result;
        }

        /// <summary>
        /// Получить количество строк в диапазоне
        /// </summary>
        /// <param name="Range">Объект, представляющий загруженный диапазон</param>
        /// <returns>Количество найденных строк</returns>
        public override int GetRowsCount(object range)
        {
            var worksheetRegion = range as WorksheetRegion;
            if (worksheetRegion == null)
            {
                throw new ArgumentException("worksheetRegion не является экземляром типa Infragistics.Documents.Excel.WorksheetRegion", "range");
            }
            // Both bounds are inclusive, so rows 4..6 count as 3.
            return worksheetRegion.LastRow - worksheetRegion.FirstRow + 1;
        }

        /// <summary>
        /// Возвращает кол-во столбцов в диапазоне
        /// </summary>
        /// <param name="Range">Объект, представляющий загруженный диапазон</param>
        /// <returns>Количество найденных столбцов</returns>
        public override int GetColumnsCount(object range)
        {
            var worksheetRegion = range as WorksheetRegion;
            if (worksheetRegion == null)
            {
                throw new ArgumentException("worksheetRegion не является экземляром типa Infragistics.Documents.Excel.WorksheetRegion", "range");
            }
            return worksheetRegion.LastColumn - worksheetRegion.FirstColumn + 1;

        }

        /// <summary>
        /// Cells whose format starts with one of these prefixes are treated as dates; both the
        /// escaped and the plain form of the pattern are listed.
        /// </summary>
        private static readonly IEnumerable<string> DateFormatsAsString = new List<string>
        {           
            @"dd\.mm\.yy",
            @"dd.mm.yy"
        }; 

        /// <summary>
        /// Возвращает значение диапазона, без учета типа данных
        /// </summary>
        /// <param name="Range">Объект, представляющий загруженный диапазон</param>
        /// <returns>Строковое значение диапазона</returns>
        public override string GetSingleValue(object range)
        {
            var worksheetRegion = range as WorksheetRegion;
            if (worksheetRegion == null)
            {
                throw new ArgumentException("worksheetRegion не является экземляром типa Infragistics.Documents.Excel.WorksheetRegion", "range");
            }
            var result = new StringBuilder();
            // Cells are visited column by column and joined with no separator, so A1:B2 yields A1,
            // A2, B1, B2 in that order.
            for (var columnIndex = worksheetRegion.FirstColumn; columnIndex <= worksheetRegion.LastColumn; columnIndex++)
            {
                for (var rowIndex = worksheetRegion.FirstRow; rowIndex <= worksheetRegion.LastRow; rowIndex++)
                {
                    var cell = worksheetRegion.Worksheet.Rows[rowIndex].Cells[columnIndex];
                    //проверка формата ячейки
                    //почему то неверно форматируется выражение ("dd.mm.yy");
                    if ((cell.CellFormat != null) && (cell.CellFormat.FormatString != null) && DateFormatsAsString.Any(f => cell.CellFormat.FormatString.StartsWith(f, StringComparison.OrdinalIgnoreCase)))
                    {
                        // A date-formatted cell that is empty or whitespace contributes nothing at
                        // all.
                        if ((cell.Value != null) && (!string.IsNullOrWhiteSpace(cell.Value.ToString())))
                        {
                            try
                            {
                                // Convert.ToInt32 rounds the serial number, which drops the time
                                // and can move the day forward, so 45000.7 becomes 45001. Only
                                // FormatException falls back to the raw value; other conversion
                                // errors propagate.
                                var dateTime = DateTime.FromOADate((double)Convert.ToInt32(cell.Value));
                                // The dots are literal, so the output is always in the form
                                // dd.MM.yyyy whatever the culture.
                                result.Append(dateTime.ToString(@"dd.MM.yyyy"));
                            }
                            catch (FormatException)
                            {
                                result.Append(cell.Value);
                            }
                        }
                    }
                    else
                    {
                        result.Append(cell.Value);
                    }
                }
            }
            return result.ToString();
        }

        /// <summary>
        /// Закрывает Excel
        /// </summary>
        public override void Close()
        {
            //Нет необходимости в закрытии.
        }

        protected override void Delete()
        {
            if (_filePath != null)
            {
                // File.Delete does nothing if the file is already gone; with no path stored, no
                // deletion is attempted.
                File.Delete(_filePath);
            }
        }
    }
}
