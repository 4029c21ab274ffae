using System;
using System.Runtime.Serialization;
using RalleTro.WELTERIX.DocEngine.Transformation;

namespace RalleTro.WELTERIX.DocEngine.Transformation.TemplateRecognition
{
    /// <summary>
    /// Ошибка распознавания документа.
    /// </summary>
    [Serializable]
    public class TemplateNotRecognizedException : Exception    
    {        
            /// <summary>
            /// Ошибка "Шаблон документа не распознан" по умолчанию.
            /// </summary>
            public TemplateNotRecognizedException()
            {
            }

            /// <summary>
            /// Ошибка "Шаблон документа не распознан" по умолчанию.
            /// </summary>
            /// <param name="message">Сообщение.</param>
            public TemplateNotRecognizedException(string message)
                : base(message)
            {
            }

            /// <summary>
            /// Ошибка "Шаблон документа не распознан" по умолчанию.
            /// </summary>
            /// <param name="message">Сообщение.</param>
            /// <param name="inner">Вложенное исключение.</param>
            public TemplateNotRecognizedException(string message, Exception inner)
                : base(message, inner)
            {
            }

            /// <summary>
            /// Обработчик передачи исключительной ситуации по внешним источникам.
            /// </summary>
            /// <param name="info"><see cref="SerializationInfo"/></param>
            /// <param name="context"><see cref="StreamingContext"/></param>
            protected TemplateNotRecognizedException(SerializationInfo info, StreamingContext context)
                : base(info, context)
            { }
        }
}        
