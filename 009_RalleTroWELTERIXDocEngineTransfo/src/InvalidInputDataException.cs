using System;
using System.Runtime.Serialization;

namespace RalleTro.WELTERIX.DocEngine.Transformation
{
	/// <summary>
	/// Передача аргументов в процессе преобразования.
	/// </summary>
	[Serializable]
    public class InvalidInputDataException : DocumentTransformationException
	{
		/// <summary>
		/// Исключительная ситуация по умолчанию.
		/// </summary>
        public InvalidInputDataException()
		{
		}

		/// <summary>
		/// Исключительная ситуация по умолчанию.
		/// </summary>
		/// <param name="message">Сообщение.</param>
        public InvalidInputDataException( string message )
			: base( message )
		{
		}

		/// <summary>
		/// Исключительная ситуация по умолчанию.
		/// </summary>
		/// <param name="message">Сообщение.</param>
		/// <param name="inner">Вложенное исключение.</param>
        public InvalidInputDataException( string message, Exception inner )
			: base( message, inner )
		{
		}

		/// <summary>
		/// Обработчик передачи исключительной ситуации по внешним источникам.
		/// </summary>
		/// <param name="info"><see cref="SerializationInfo"/></param>
		/// <param name="context"><see cref="StreamingContext"/></param>
        protected InvalidInputDataException( SerializationInfo info, StreamingContext context )
			: base( info, context )
		{ }
	}    
}
