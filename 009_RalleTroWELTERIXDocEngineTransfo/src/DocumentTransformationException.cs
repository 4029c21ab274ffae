using System;
using System.Runtime.Serialization;
using RalleTro.WELTERIX.DocEngine;

namespace RalleTro.WELTERIX.DocEngine.Transformation
{
	/// <summary>
	/// Исключительные ситуации при преобразовании файла в XML-представление(либо наоборот).
	/// </summary>
	[Serializable]
    public class DocumentTransformationException : DocEngineException
	{
		/// <summary>
		/// Исключительная ситуация по умолчанию.
		/// </summary>
        public DocumentTransformationException()
		{
		}

		/// <summary>
		/// Исключительная ситуация по умолчанию.
		/// </summary>
		/// <param name="message">Сообщение.</param>
        public DocumentTransformationException( string message )
			: base( message )
		{
		}

		/// <summary>
		/// Исключительная ситуация по умолчанию.
		/// </summary>
		/// <param name="message">Сообщение.</param>
		/// <param name="inner">Вложенное исключение.</param>
        public DocumentTransformationException( string message, Exception inner )
			: base( message, inner )
		{
		}

		/// <summary>
		/// Обработчик передачи исключительной ситуации по внешним источникам.
		/// </summary>
		/// <param name="info"><see cref="SerializationInfo"/></param>
		/// <param name="context"><see cref="StreamingContext"/></param>
        protected DocumentTransformationException( SerializationInfo info, StreamingContext context )
			: base( info, context )
		{ }
	}    
}
