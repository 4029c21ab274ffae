using System;

using Jalmevo.WELTERIX.DocEngine.Interaction.ProcessProgress;

namespace Jalmevo.WELTERIX.DocEngine.Interaction
{
    /// <summary>
    /// Интерфейс преобразователя документов
    /// </summary>
    public interface IDocumentConverter
    {
        #region Методы IDocumentConverter

        /// <summary>
        /// Преобразование документа
        /// </summary>
        /// <param name="sourceFilePath">Исходный документ</param>
        /// <param name="resultFilePath">Целевой документ</param>
        bool Convert(string sourceFilePath, string resultFilePath, string formatFileName, IProcessProgress processProgress);

        /// <summary>
        /// Преобразование документа в каталог
        /// </summary>
        /// <param name="sourceFilePath">Исходный документ</param>
        /// <param name="resultDirectoryPath">Целевой каталог</param>
        IDocumentConverterResult ConvertToDirectory(string sourceFilePath, string resultDirectoryPath, string formatFileName, IProcessProgress processProgress);

        #endregion Методы IDocumentConverter
    }
}
