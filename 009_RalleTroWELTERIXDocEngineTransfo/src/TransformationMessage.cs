namespace RalleTro.WELTERIX.DocEngine.Transformation
{
    /// <summary>
    /// Базовый класс для всех сообщений, которые могут генерироваться 
    /// в ходе трансформации XML-представления (импорт и экспорт)
    /// </summary>
    public class TransformationMessage
    {                                                                
        /// <summary>
        /// Текст сообщения об ошибке. Текст не должен содержать знаков пунктуации в конце.
        /// </summary>
        public string MessageText { get; set; }
    }

    /// <summary>
    /// Сообщение об ошибке, которое может генерироваться в ходе печатного экспорта
    /// </summary>
    public class PrintableExportError : TransformationMessage
    {
        /// <summary>
        /// Optional fields start out as empty strings and the type as Unknown, so readers never see
        /// null in them.
        /// </summary>
        public PrintableExportError(string errorText)
        {
            PrintablePageFile = "";
            ErrorDescription = "";
            Source = "";
            MessageText = errorText;
            ErrorType = PrintableExportErrorType.Unknown;
        }

        /// <summary>
        /// Текст сообщения об ошибке. Текст не должен содержать знаков пунктуации в конце.
        /// </summary>
        public string ErrorText
        {
            // Read-only alias of MessageText; both names expose one stored value.
            get { return MessageText; }
        }

        public string PrintablePageFile { get; set; }

        public string ErrorDescription { get; set; }

        public string Source { get; set; }

        public PrintableExportErrorType ErrorType { get; set; }
    }

    /// <summary>
    /// Возможные виды печатных ошибок
    /// </summary>
    public enum PrintableExportErrorType
    {
        /// <summary>
        /// Default used when the cause is not classified.
        /// </summary>
        Unknown,
        
        /// <summary>
        /// WPF-страницы отсутствуют
        /// </summary>
        WpfPagesNotFound,

        /// <summary>
        /// Нет информации для печати / отображения  
        /// </summary>
        NoDataToPrint
    }
}
