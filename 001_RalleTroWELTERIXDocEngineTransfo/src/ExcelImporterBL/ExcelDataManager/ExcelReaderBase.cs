using System;
using System.Configuration;

namespace RalleTro.WELTERIX.DocEngine.Transformation.Excel.ExcelImporterBL.ExcelDataManager
{
    /// <summary>
    /// Базовый класс для реализации получения данных из Excel
    /// </summary>
    public abstract class ExcelReaderBase : IExcelReader
    {
        /// <summary>
        /// Получить количество листов в документе.
        /// </summary>
        public abstract int GetSheetsCount();

        /// <summary>
        /// Получить лист
        /// </summary>
        /// <param name="sheetIndex">Номер листа</param>
        public abstract object GetSheet(int sheetIndex);

        /// <summary>
        /// Получить количество строк на листе
        /// </summary>
        /// <param name="workSheet">Лист, загруженный с помощью метода GetSheet</param>
        /// <returns>Количество строк на листе</returns>
        public abstract int GetRowsCountOnSheet(object workSheet);

        /// <summary>
        /// Получить имя лист
        /// </summary>
        /// <param name="workSheet">Лист, загруженный с помощью метода GetSheet</param>
        /// <returns>Возвращает имя листа</returns>
        public abstract string GetSheetName(object workSheet);

        /// <summary>
        /// Получение диапазона данных из листа
        /// </summary>
        /// <param name="WorkSheet">Лист, загруженный с помощью метода GetSheet</param>
        /// <param name="RangeStart">Начало диапазона в формате A-1</param>
        /// <param name="RangeEnd">Конец диапазона в формате A-1</param>
        /// <returns>Диапазон данных</returns>
        public abstract object GetRange(object WorkSheet, string RangeStart, string RangeEnd);

        /// <summary>
        /// Получение диапазона данных из листа
        /// </summary>
        /// <param name="WorkSheet">Лист, загруженный с помощью метода GetSheet</param>
        /// <param name="Cell">Диапазон в формате A-1</param>
        /// <returns>Диапазон данных</returns>
        public abstract object GetRange(object WorkSheet, string Cell);

        /// <summary>
        /// Получить значение диапазона
        /// </summary>
        /// <param name="Range">диапазона, начиная с A1</param>
        /// <returns>Значение диапазона в формате [,], где индекс 0 - это строка. 1 - это столбец. Значения с 1. Значения смещены.</returns>
        public abstract object[,] GetRangeValues(object Range);

        /// <summary>
        /// Получить количество строк в диапазоне
        /// </summary>
        /// <param name="Range">Объект, представляющий загруженный диапазон</param>
        /// <returns>Количество найденных строк</returns>
        public abstract int GetRowsCount(object Range);

        /// <summary>
        /// Возвращает кол-во столбцов в диапазоне
        /// </summary>
        /// <param name="Range">Объект, представляющий загруженный диапазон</param>
        /// <returns>Количество найденных строк</returns>
        public abstract int GetColumnsCount(object Range);

        /// <summary>
        /// Возвращает значение диапазона, без учета типа данных
        /// </summary>
        /// <param name="Range">Объект, представляющий загруженный диапазон</param>
        /// <returns>Строковое значение диапазона</returns>
        public abstract string GetSingleValue(object Range);

        /// <summary>
        /// Закрывает Excel
        /// </summary>
        public abstract void Close();

        /// <summary>
        /// Удалить файл
        /// </summary>
        protected abstract void Delete();

        /// <summary>
        /// Удалить файл
        /// </summary>
        public void DeleteFile()
        {
            if (ShouldDeleteSourceFile())
            {
                // Each reader decides what Delete removes; this method only applies the
                // configuration rule.
                Delete();
            }
        }

        /// <summary>
        /// Правило удаления файла; его применяют и читатели MS Excel
        /// </summary>
        internal static bool ShouldDeleteSourceFile()
        {
            // The file is deleted only when the setting parses as true; if it is missing, empty or
            // unparsable, the file is kept. The parse ignores case, so "True" and "true" both
            // work.
            var setting = ConfigurationManager.AppSettings["WELTERIX.Import.Excel.DeleteSourceFile"];
            bool delete;
            // TryParse is used so that a bad value in the config keeps the file rather than
            // throwing.
            return bool.TryParse(setting, out delete) && delete;
        }
    }
}
