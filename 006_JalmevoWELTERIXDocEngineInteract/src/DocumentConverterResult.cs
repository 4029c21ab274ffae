using System;

namespace Jalmevo.WELTERIX.DocEngine.Interaction
{
    /// <summary>
    /// Результат преобразования документа
    /// </summary>
    [Serializable]
    public class DocumentConverterResult : IDocumentConverterResult
    {
        /// <summary>
        /// Результат преобразования
        /// </summary>
        public bool Result { get; set; }

        /// <summary>
        /// Путь к документу после преобразования
        /// </summary>
        public string FilePath { get; set; }
    }
}
