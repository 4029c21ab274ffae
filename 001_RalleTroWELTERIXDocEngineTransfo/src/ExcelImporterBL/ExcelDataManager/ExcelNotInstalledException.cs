using System;

namespace RalleTro.WELTERIX.DocEngine.Transformation.Excel.ExcelImporterBL.ExcelDataManager
{
    /// <summary>
    /// возникает при попытке открыть шаблон с типом excel, при котором отсутствует MS Open Office.
    /// </summary>
    public class ExcelNotInstalledException : ApplicationException
    {
        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="message">Сообщение об ошибке</param>
        public ExcelNotInstalledException(string message) : base(message)
        {
        }
    }
}
