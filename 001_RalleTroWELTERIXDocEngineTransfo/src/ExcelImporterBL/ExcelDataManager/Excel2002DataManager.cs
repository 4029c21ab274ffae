using System;
using System.IO;
using System.Runtime.InteropServices;
using Microsoft.Office.Interop.Excel;

namespace RalleTro.WELTERIX.DocEngine.Transformation.Excel.ExcelImporterBL.ExcelDataManager
{
    /// <summary>
    /// Сервис экспорта и импорта документов Excel
    /// </summary>
    public class Excel2002DataManager : IExcelModifier, IExcelReader
    {
        /// <summary>
        /// Доступ к экземпляру сервера для доступа к офисному Excel.
        /// </summary>
        private static Application _excelApp;

       /// <summary>
       /// Открытый Книга.
       /// </summary>
        private readonly Workbook _excelBook;

        /// <summary>
        /// Путь к открытому файлу; у новой книги его нет.
        /// </summary>
        private readonly string _pathToExcelFile;


       /// <summary>
       /// Конструктор сервиса. Выполняет инициализацию открытие файла для редактирования.
       /// </summary>
       /// <param name="pathToExcelFile">Путь к файлу эксел Если путь задан - будет произведено чтение из файла, иначе - это экспорт и создается новый excel файл.</param>
        [Obsolete]
        public Excel2002DataManager(string pathToExcelFile)
        {
            // As in the other manager, the application is static and shared, created once per
            // process from the Excel class id.
            if (_excelApp == null)
            {
                //запуск excel,  C# 2.0 - через аксесс по ID класса в регистре
                _excelApp = (Application)Activator.CreateInstance(Type.GetTypeFromCLSID(new Guid("00024500-0000-0000-C000-000000000046")));
                //если без параметров - падает, если попадается excel 2000
            }
            _pathToExcelFile = pathToExcelFile;
            //открытие файла
            _excelBook = _excelApp.Workbooks.Open(pathToExcelFile,
                0, false, 5, "", "", true, XlPlatform.xlWindows, "", true, true, Type.Missing,
                false, Type.Missing, Type.Missing);
        }

        /// <summary>
        /// Конструктор сервиса для создания нового эксперта.
        /// </summary>
        public Excel2002DataManager()
        {
            if (_excelApp == null)
            {
                //запуск excel,  C# 2.0 - через аксесс по ID класса в регистре
                _excelApp = (Application)Activator.CreateInstance(Type.GetTypeFromCLSID(new Guid("00024500-0000-0000-C000-000000000046")));
                // Alerts are switched off only when the application is first created by this
                // constructor; if the path constructor created it first, alerts stay on.
                _excelApp.DisplayAlerts = false;
                //если без параметров - падает, если попадается excel 2000
            }
            //создаем файл
            _excelApp.SheetsInNewWorkbook = 1;
            // The single-worksheet template gives a new workbook with one sheet.
            _excelBook = _excelApp.Workbooks.Add(XlWBATemplate.xlWBATWorksheet);
        }

        /// <summary>
        /// Получение текущего формата файла BOOK
        /// </summary>
        /// <returns>Текущий формат</returns>
        public object GetCurrentFileFormat()
        {
            // This returns the format of the opened file, so passing it back to SaveBook keeps the
            // original format.
            return _excelBook.FileFormat;
        }

        /// <summary>
        /// Определение количества листов в документе.
        /// </summary>
        /// <returns>Количество листов в документе</returns>
        public int GetSheetsCount()
        {
            return _excelBook.Sheets.Count;
        }

        /// <summary>
        /// Получение листа из документа.
        /// </summary>
        /// <param name="sheetIndex">Номер листа, начиная с 1</param>
        /// <returns>Объект, представляющий загруженный лист</returns>
        public object GetSheet(int sheetIndex)
        {
            return _excelBook.Sheets[sheetIndex];
        }

        /// <summary>
        /// Получение количества строк на листе.
        /// </summary>
        /// <param name="workSheet">Листа, загруженный с помощью метода GetSheet</param>
        /// <returns>Количество строк на листе</returns>
        public int GetRowsCountOnSheet(object workSheet)
        {
            // Calling this always throws NotImplementedException.
            throw new NotImplementedException();
        }

        /// <summary>
        /// Получение имени листа.
        /// </summary>
        /// <param name="WorkSheet">Листа, загруженный с помощью метода GetSheet</param>
        /// <returns>Имя листа</returns>
        public string GetSheetName(object WorkSheet)
        {
            // The argument must be an interop Worksheet; anything else fails the cast.
            return ((Worksheet)WorkSheet).Name;
        }

        /// <summary>
        /// Получение диапазона данных из листа.
        /// </summary>
        /// <param name="WorkSheet">Листа, загруженный с помощью метода GetSheet</param>
        /// <param name="RangeStart">Начало диапазона в формате B2</param>
        /// <param name="RangeEnd">Конец диапазона в формате C3</param>
        /// <returns>Диапазон данных</returns>
        public object GetRange(object WorkSheet, string RangeStart, string RangeEnd)
        {
            // The two arguments are the corner cells, and Excel builds the rectangle between them.
            return ((Worksheet)WorkSheet)[RangeStart, RangeEnd];
        }

        /// <summary>
        /// Получение диапазона данных из листа
        /// </summary>
        /// <param name="WorkSheet">Листа, загруженный с помощью метода GetSheet</param>
        /// <param name="Cell">Диапазон в формате B1</param>
        /// <returns>Диапазон данных</returns>
        public object GetRange(object WorkSheet, string Cell)
        {
            return ((Worksheet)WorkSheet)[Cell, Type.Missing];
        }

        /// <summary>
        /// Получение значения диапазона
        /// </summary>
        /// <param name="Range">диапазона, начиная с A1</param>
        /// <returns>Значение диапазона в формате [,], где индекс 0-е это строка. 1-ое это столбец. Значения с 1. Значения смещены.</returns>
        public object[,] GetRangeValues(object Range)
        {
            // Value2 gives a 1-based two-dimensional array only for multi-cell ranges; a single
            // cell returns a scalar, which this cast rejects.
            return ((object[,])((Range)Range).Value2);
        }

        /// <summary>
        /// Возвращает кол-во строк в диапазоне.
        /// </summary>
        /// <param name="Range">Объект, представляющий загруженный диапазон</param>
        /// <returns>Количество найденных строк</returns>
        public int GetRowsCount(object Range)
        {
            return ((Range)Range).Rows.Count;
        }

        /// <summary>
        /// Возвращает кол-во столбцов в диапазоне
        /// </summary>
        /// <param name="Range">Объект, представляющий загруженный диапазон</param>
        /// <returns>Количество найденных столбцов</returns>
        public int GetColumnsCount(object Range)
        {
            return ((Range)Range).Columns.Count;
        }

        /// <summary>
        /// Возвращает значение диапазона, без учета типа данных.
        /// </summary>
        /// <param name="Range">Объект, представляющий загруженный диапазон</param>
        /// <returns>Строковое значение диапазона</returns>
        public string GetSingleValue(object Range)
        {
            return Convert.ToString(((Range)Range)[Type.Missing]);
        }

        /// <summary>
        /// Удалить лист в документе (лист скрывается).
        /// </summary>
        /// <param name="sheetIndex">Номер листа</param>
        public void DeleteSheet(int sheetIndex)
        {
            var sheet = (Worksheet)GetSheet(sheetIndex);
            sheet.Activate();
            sheet.Visible = XlSheetVisibility.xlSheetHidden;
        }

        /// <summary>
        /// Копирование лист в документ.
        /// </summary>
        /// <param name="sheet">Лист</param>
        public void CopySheet(object sheet)
        {
            ((Worksheet)sheet).Copy(Type.Missing, _excelBook.Sheets[_excelBook.Sheets.Count]);
        }

        /// <summary>
        /// Сохранение документа.
        /// </summary>
        /// <param name="filepath">Путь к файлу</param>
        /// <param name="fileFormat">Формат, в котором сохраняем</param>
        public void SaveBook(string filepath, object fileFormat)
        {
            // fileFormat must be an XlFileFormat value; after SaveAs the workbook is closed
            // without saving again.
            _excelBook.SaveAs(filepath, (XlFileFormat)fileFormat, Type.Missing, Type.Missing, Type.Missing,
                Type.Missing, XlSaveAsAccessMode.xlNoChange, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
            _excelBook.Close(false, Type.Missing, Type.Missing);
        }

        /// <summary>
        /// Закрывает Excel
        /// </summary>
        public void Close()
        {
            // Changes are discarded and only the workbook is closed; the shared application
            // remains running.
            _excelBook.Close(false, Type.Missing, Type.Missing);;
        }

        /// <summary>
        /// Удалить файл
        /// </summary>
        public void DeleteFile()
        {
            // As ExcelReaderBase.DeleteFile: the file is deleted only when the setting parses as
            // true, after the workbook is closed; a workbook closed before throws on Close.
            if (_pathToExcelFile != null && ExcelReaderBase.ShouldDeleteSourceFile())
            {
                try
                {
                    _excelBook.Close(false, Type.Missing, Type.Missing);
                }
                catch (COMException)
                {
                }
                File.Delete(_pathToExcelFile);
            }
        }
    }
}
