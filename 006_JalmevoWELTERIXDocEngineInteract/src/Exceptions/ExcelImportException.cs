namespace Jalmevo.WELTERIX.DocEngine.Interaction.Exceptions
{
    using System;
    using System.Runtime.Serialization;

    /// <summary> Ошибка импорта из Excel </summary>
    [Serializable]
    public class ExcelImportException : Exception
    {
        /// <summary> Создание экземпляра  <see cref="ExcelImportException" /> </summary>
        public ExcelImportException()
        {
        }

        /// <summary> Создание экземпляра  <see cref="ExcelImportException" /> </summary>
        /// <param name="message">Сообщение об исключении</param>
        public ExcelImportException(string message)
            : base(message)
        {
        }

        /// <summary> Создание экземпляра  <see cref="ExcelImportException" /> </summary>
        /// <param name="message">Сообщение об исключении</param>
        /// <param name="inner">Объект вызвавший исключение</param>
        public ExcelImportException(string message, Exception inner)
            : base(message, inner)
        {
        }

        /// <summary> Создание экземпляра  <see cref="ExcelImportException" /> </summary>
        /// <param name="info">Описание исключения</param>
        /// <param name="context">Контекст исключения</param>
        protected ExcelImportException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
