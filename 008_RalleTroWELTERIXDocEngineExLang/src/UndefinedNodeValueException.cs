using System;
using System.Runtime.Serialization;

namespace RalleTro.WELTERIX.DocEngine.ExLang
{
	/// <summary>
	/// Исключение, возникающие при невозможности определить значение узла
	/// Например не определены переменные, необходимые для вычисления.
	/// </summary>
	[Serializable]
	public class UndefinedNodeValueException : EvaluationException
	{
		private const string DefaultMessage = "Значение не определено";

		/// <summary>
		/// Set only inside the assembly; the serialization constructor does not restore it.
		/// </summary>
		private string _dataRef;

		public UndefinedNodeValueException()
			: this(DefaultMessage) {}

		public UndefinedNodeValueException(string message)
			: base(message) {}

		public UndefinedNodeValueException(string message, Exception inner)
			: base(message, inner) {}

		public UndefinedNodeValueException(Exception inner)
			: base(DefaultMessage, inner) {}

		protected UndefinedNodeValueException(SerializationInfo info, StreamingContext context)
			: base(info, context) {}
		
		/// <summary>
		/// Название переменной, значение которой не было обнаружено.
		/// </summary>
		public string DataRef
		{
			get { return _dataRef; }
			internal set { _dataRef = value; }
		}
	}
}
