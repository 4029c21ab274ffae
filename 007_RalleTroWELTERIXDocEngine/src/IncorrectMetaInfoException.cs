/*
 * Exception for metadata that breaks its own rules; it is thrown, for instance, when a template
 * property name repeats. The protected constructor lets runtime serialization restore it.
 */
using System;
using System.Runtime.Serialization;

namespace RalleTro.WELTERIX.DocEngine
{
    [Serializable]
    public class IncorrectMetaInfoException : DocEngineException
    {
        public IncorrectMetaInfoException()
        {
        }

        public IncorrectMetaInfoException(string message) : base(message)
        {
        }

        public IncorrectMetaInfoException(string message, Exception inner) : base(message, inner)
        {
        }

        protected IncorrectMetaInfoException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
