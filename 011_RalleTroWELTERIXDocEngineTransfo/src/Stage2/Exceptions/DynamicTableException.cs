using System;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage2.Exceptions
{
    /// <summary>
    /// Исключение при ошибках конфигурации динамической таблицы (кол-во полей в строке превышает закладку и т.д.).
    /// </summary>
    public class DynamicTableException : Exception
    {
        /// <summary>
        /// Атрибут, указывающий на возникновение ошибки.
        /// </summary>
        private string _attribute;

        /// <summary>
        /// Значение атрибута, вызывающее ошибку.
        /// </summary>
        private string _attributeValue;

        /// <summary>
        /// Исключение при ошибках конфигурации динамической таблицы.
        /// </summary>
        public DynamicTableException()
        {
        }

        /// <summary>
        /// Исключение при ошибках конфигурации динамической таблицы.
        /// </summary>
        /// <param name="message">Сообщение, описывающее возникшее исключение.</param>
        public DynamicTableException(string message) : base(message)
        {
        }

        /// <summary>
        /// Исключение при ошибках конфигурации динамической таблицы.
        /// </summary>
        /// <param name="message">Сообщение, описывающее возникшее исключение.</param>
        /// <param name="inner">Ссылка на вложенное исключение.</param>
        public DynamicTableException(string message, Exception inner) : base(message, inner)
        {
        }

        /// <summary>
        /// Исключение при ошибках конфигурации динамической таблицы.
        /// </summary>
        /// <param name="message">Сообщение, описывающее возникшее исключение.</param>
        /// <param name="inner">Ссылка на вложенное исключение.</param>
        /// <param name="attribute">Атрибут, указывающий на возникновение ошибки.</param>
        /// <param name="value">Значение атрибута, вызывающее ошибку.</param>
        public DynamicTableException(string message, Exception inner, string attribute, string value)
            : base(message, inner)
        {
            // Attribute and value are kept only by this overload; the other constructors leave
            // both null until the setters are used.
            _attribute = attribute;
            _attributeValue = value;
        }

        /// <summary>
        /// Атрибут, указывающий на возникновение ошибки.
        /// </summary>
        public string Attribute
        {
            get { return _attribute; }
            set { _attribute = value; }
        }

        /// <summary>
        /// Значение атрибута, вызывающее ошибку.
        /// </summary>
        public string AttributeValue
        {
            get { return _attributeValue; }
            set { _attributeValue = value; }
        }
    }
}
