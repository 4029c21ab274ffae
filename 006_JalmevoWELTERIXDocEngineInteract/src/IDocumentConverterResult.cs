namespace Jalmevo.WELTERIX.DocEngine.Interaction
{
    /// <summary>
    /// Интерфейс определяющий результат преобразования документа
    /// </summary>
    public interface IDocumentConverterResult
    {
        /// <summary>
        /// Результат трансформации
        /// </summary>
        bool Result {get; set;}

        /// <summary>
        /// Путь к результирующему документу
        /// </summary>
        string FilePath { get; set; }
    }
}
