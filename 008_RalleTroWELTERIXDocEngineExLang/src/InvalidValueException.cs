using System;
using System.Runtime.Serialization;
using RalleTro.WELTERIX.DocEngine.ExLang;

namespace RalleTro.WELTERIX.DocEngine.ExLang
{
	/// <summary>
	/// Raised when a value cannot be processed. DataRef and Value are set only from inside this
	/// assembly.
	/// </summary>
	[Serializable]
	public class InvalidValueException : EvaluationException
	{
		private const string DefaultMessage = "Неверное значение";

		private object _value;
		private string _dataRef;

		public InvalidValueException() : this(DefaultMessage)
		{
		}

		public InvalidValueException(string message) : base(message)
		{
		}

		public InvalidValueException(string message, Exception inner) : base(message, inner)
		{
		}

		public InvalidValueException(Exception inner) : base(DefaultMessage, inner)
		{
		}

		/// <summary>
		/// Only the base state is restored here. DataRef and Value are not serialized, so they come
		/// back null.
		/// </summary>
		protected InvalidValueException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		/// <summary>
		/// Данные, которые были на входе - например имя связанных данных документа, из которог получили этот результат.
		/// </summary>
		public string DataRef
		{
			get { return _dataRef; }
			internal set { _dataRef = value; }
		}
		/// <summary>
		/// Результат, который не смогли обработать
		/// </summary>
		public object Value
		{
			get { return _value; }
			internal set { _value = value; }
		}
	}
}
