/*
 * Exception for an expression that is not valid, derived from EvaluationException. The
 * constructors that take no message fall back to a fixed default message.
 */
using System;
using System.Runtime.Serialization;
using RalleTro.WELTERIX.DocEngine.ExLang;

namespace RalleTro.WELTERIX.DocEngine.ExLang
{
    [Serializable]
    public class InvalidExpressionException : EvaluationException
    {
        private const string DefaultMessage = "Некорректное выражение";

        public InvalidExpressionException() : this(DefaultMessage)
        {
        }

        public InvalidExpressionException(string message) : base(message)
        {
        }

        public InvalidExpressionException(string message, Exception inner) : base(message, inner)
        {
        }

        public InvalidExpressionException(Exception inner) : base(DefaultMessage, inner)
        {
        }

        /// <summary>
        /// Serialization constructor that the Serializable pattern needs so the exception can be
        /// rebuilt from SerializationInfo.
        /// </summary>
        protected InvalidExpressionException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
		}

	}
}
