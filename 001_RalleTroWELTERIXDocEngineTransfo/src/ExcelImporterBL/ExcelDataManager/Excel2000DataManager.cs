using Microsoft.Office.Interop.Excel;
using System;
using System.IO;
using System.Reflection;

namespace RalleTro.WELTERIX.DocEngine.Transformation.Excel.ExcelImporterBL.ExcelDataManager
{
    /// <summary>
    /// Устарел. Нужен для поддержки excel 2000
    /// </summary>
    [Obsolete]
    public class Excel2000DataManager : IExcelModifier, IExcelReader
    {

        /// <summary>
        /// Доступ к экземпляру приложения
        /// </summary>
        private static object _excelApp = null;
        /// <summary>
        /// Открытый фоайл
        /// </summary>
        private Workbook _excelBook = null;
        /// <summary>
        /// Листы из файла excel
        /// </summary>
        private object _workSheets;
        /// <summary>
        /// Путь к открытому файлу
        /// </summary>
        private readonly string _pathToExcelFile;


        /// <summary>
        /// Конструктор класса
        /// </summary>
        /// <param name="PathToExcelFile">Путь к файлу эксел. Если путь задан - будет произведено чтение из файла, иначе - это экспорт и создается новый excel файл</param>
        public Excel2000DataManager(string PathToExcelFile)
        {
            // The Excel application is static, so one instance is shared by every manager in the
            // process; it is started once and never quit by this class.
            if (_excelApp == null)
            {
                //запуск excel
                string AppName = "Excel.Application";
                // The type is resolved by ProgID through late binding, so whatever Excel version
                // is registered gets used; if none is registered, CreateInstance fails.
                Type typeForExcel = Type.GetTypeFromProgID(AppName);
                _excelApp = Activator.CreateInstance(typeForExcel);
            }

            _pathToExcelFile = PathToExcelFile;
            //открытие файла
            object _excelBooks = _excelApp.GetType().InvokeMember("Workbooks", BindingFlags.GetProperty, null, _excelApp, null);
            Workbooks _ExcelBooks = (Workbooks)_excelBooks;
            // Only the path is given, and every other Open parameter is Missing, so Excel's own
            // defaults apply.
            _excelBook = _ExcelBooks.Open(PathToExcelFile,
               Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value,
               Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value,
               Missing.Value, Missing.Value);

            //чтение доступных листов из файла
            _workSheets = _excelBook.GetType().InvokeMember("Worksheets", BindingFlags.GetProperty, null, _excelBook, null);
        }

        /// <summary>
        /// Конструктор для создания нового файла
        /// </summary>
        public Excel2000DataManager()
        {
            if (_excelApp == null)
            {
                //запуск excel
                string AppName = "Excel.Application";
                Type typeForExcel = Type.GetTypeFromProgID(AppName);
                _excelApp = Activator.CreateInstance(typeForExcel);
            }
            //создаем файл
            object _excelBooks = _excelApp.GetType().InvokeMember("Workbooks", BindingFlags.GetProperty, null, _excelApp, null);
            // This is set on the shared application, so it also applies to any workbook created
            // later through the same instance.
            _excelApp.GetType().InvokeMember("SheetsInNewWorkbook", BindingFlags.SetProperty, null, _excelApp, new object[] { 1 });
            Workbooks _ExcelBooks = (Workbooks)_excelBooks;
            // Add with Missing creates a blank workbook, which by the setting above has a single
            // sheet.
            _excelBook = _ExcelBooks.Add(Type.Missing);

            //чтение доступных листов из файла
            _workSheets = _excelBook.GetType().InvokeMember("Worksheets", BindingFlags.GetProperty, null, _excelBook, null);

        }

        /// <summary>
        /// Получение количества изтов в файле
        /// </summary>
        /// <returns></returns>
        public int GetSheetsCount()
        {
            // The count covers the workbook's Worksheets collection as returned by Excel at the
            // time of the call.
            return (int)_workSheets.GetType().InvokeMember("Count",
                BindingFlags.GetProperty, null, _workSheets, null);
        }

        /// <summary>
        /// Получение листа из документа
        /// </summary>
        /// <param name="SheetIndex">Номер листа</param>
        /// <returns>Объект, представляющий загруженный лист</returns>
        public object GetSheet(int sheetIndex)
        {
            // Excel collections are 1-based, so sheetIndex 1 is the first sheet.
            return _workSheets.GetType().InvokeMember("Item", BindingFlags.GetProperty, null, _workSheets, new object[] { sheetIndex });
        }


        /// <summary>
        /// Получение количества строк на листе
        /// </summary>
        /// <param name="workSheet">Листа, загруженный с помощью метода GetSheet</param>
        /// <returns>Количество строк на листе</returns>
        public int GetRowsCountOnSheet(object workSheet)
        {
            // Calling this always throws NotImplementedException.
            throw new NotImplementedException();
        }

        /// <summary>
        /// Получить имя листа
        /// </summary>
        /// <param name="workSheet">Листа, загруженный с помощью метода GetSheet</param>
        /// <returns>Возвращает имя листа</returns>
        public string GetSheetName(object workSheet)
        {
            return (string)workSheet.GetType().InvokeMember("Name", BindingFlags.GetProperty, null, workSheet, null);
        }

        /// <summary>
        /// Получение диапазона данных из листа
        /// </summary>
        /// <param name="WorkSheet">Листа, загруженный с помощью метода GetSheet</param>
        /// <param name="RangeStart">Начало диапазона в формате А-1</param>
        /// <param name="RangeEnd">Конец диапазона в формате А-1</param>
        /// <returns>Диапазон данных</returns>
        public object GetRange(object workSheet, string rangeStart, string rangeEnd)
        {
            // The two corners are joined into one address, for example "B2" and "C3" become
            // "B2:C3".
            return workSheet.GetType().InvokeMember("Range", BindingFlags.GetProperty, null, workSheet, new object[] { rangeStart + ":" + rangeEnd });
        }

        /// <summary>
        /// Получение диапазона данных из листа
        /// </summary>
        /// <param name="WorkSheet">Листа, загруженный с помощью метода GetSheet</param>
        /// <param name="Cell">Диапазон в формате А-1</param>
        /// <returns>Диапазон данных</returns>
        public object GetRange(object WorkSheet, string Cell)
        {
            return WorkSheet.GetType().InvokeMember("Range", BindingFlags.GetProperty, null, WorkSheet, new object[] { Cell });
        }

        /// <summary>
        /// Получение значения диапазона
        /// </summary>
        /// <param name="range">Объект, представляющий загруженный диапазон</param>
        /// <returns>Значение диапазона в формате [,], индексы с 1</returns>
        public object[,] GetRangeValues(object range)
        {
            return (object[,])range.GetType().InvokeMember("Value2", BindingFlags.GetProperty, null, range, null);
        }

        /// <summary>
        /// Возвращает значение диапазона, без учета типа данных
        /// </summary>
        /// <param name="range">Объект, представляющий загруженный диапазон</param>
        /// <returns>Строковое значение диапазона</returns>
        public string GetSingleValue(object range)
        {
            return Convert.ToString(range.GetType().InvokeMember("Value", BindingFlags.GetProperty, null, range, null));
        }

        /// <summary>
        /// Возвращает кол-во строк в диапазоне
        /// </summary>
        /// <param name="range">Объект, представляющий загруженный диапазон</param>
        /// <returns>Количество найденных строк</returns>
        public int GetRowsCount(object range)
        {
            // The count comes from the range's Rows collection, so a single-cell range gives 1.
            object rows = range.GetType().InvokeMember("Rows", BindingFlags.GetProperty,
                null, range, null);
            return (int)rows.GetType().InvokeMember("Count", BindingFlags.GetProperty,
                null, rows, null);
        }

        /// <summary>
        /// Возвращает кол-во столбцов в диапазоне
        /// </summary>
        /// <param name="Range">Объект, представляющий загруженный диапазон</param>
        /// <returns>Количество найденных столбцов</returns>
        public int GetColumnsCount(object range)
        {
            object columns = range.GetType().InvokeMember("Columns", BindingFlags.GetProperty,
                null, range, null);
            return (int)columns.GetType().InvokeMember("Count", BindingFlags.GetProperty,
                null, columns, null);
        }

        /// <summary>
        /// Копирование лист в документ
        /// </summary>
        public void CopySheet(object sheet)
        {
            // The arguments are before = null and after = the last sheet, which places the copy of
            // the given sheet at the end of this workbook.
            sheet.GetType().InvokeMember("Copy",
                BindingFlags.GetProperty, null, sheet, new object[] { null, GetSheet(GetSheetsCount()) });
        }

        /// <summary>
        /// Сохранение документа
        /// </summary>
        public void SaveBook(string filepath, object fileFormat)
        {
            // The workbook is saved and then closed, so no further calls can use it afterwards.
            _excelBook.GetType().InvokeMember("SaveAs",
                BindingFlags.InvokeMethod, null, _excelBook, new object[] { filepath, fileFormat });
            _excelBook.GetType().InvokeMember("Close",
              BindingFlags.InvokeMethod, null, _excelBook, null);
        }

        /// <summary>
        /// Удалить лист в документе
        /// </summary>
        /// <param name="sheetIndex">Номер листа</param>
        public void DeleteSheet(int sheetIndex)
        {
            object selectedSheet = GetSheet(sheetIndex);
            // The sheet is activated and then hidden rather than removed, so the sheet count and
            // the indices of the other sheets stay unchanged.
            selectedSheet.GetType().InvokeMember("Activate",
                BindingFlags.InvokeMethod, null, selectedSheet, null);
            selectedSheet.GetType().InvokeMember("Visible",
              BindingFlags.SetProperty, null, selectedSheet, new object[] { 0 });
        }

        /// <summary>
        /// Возвращает Missing.Value
        /// </summary>
        /// <returns>Missing.Value</returns>
        public object GetCurrentFileFormat()
        {
            // Returning Missing lets SaveAs fall back to Excel's default format when this value is
            // passed to SaveBook.
            return Type.Missing;
        }

        /// <summary>
        /// Закрывает Excel
        /// </summary>
        public void Close()
        {
            // закрываем excel офисник в любом случае, если он открыт, чтобы его
            // не висело в виндовом диспетчере задач.
            try
            {
                // Any failure is swallowed so that Close can be called on a workbook that is
                // already closed; the shared application keeps running.
                _excelBook.GetType().InvokeMember("Close", BindingFlags.InvokeMethod, null, _excelBook, null);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Удалить файл
        /// </summary>
        public void DeleteFile()
        {
            // As ExcelReaderBase.DeleteFile: the file is deleted only when the setting parses as
            // true, after the workbook is closed (Close ignores a workbook closed before).
            if (ExcelReaderBase.ShouldDeleteSourceFile())
            {
                Close();
                File.Delete(_pathToExcelFile);
            }
        }
    }
}
