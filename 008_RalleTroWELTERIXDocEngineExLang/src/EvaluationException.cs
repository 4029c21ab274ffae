using System;
using System.Runtime.Serialization;

namespace RalleTro.WELTERIX.DocEngine.ExLang
{
    /// <summary>
    /// Base of the errors raised while an ExLang expression is evaluated.
    /// </summary>
    [Serializable]
    public class EvaluationException : DocEngineException
    {
        public EvaluationException()
        {
        }

        public EvaluationException(string message) : base(message)
        {
        }

        public EvaluationException(string message, Exception inner) : base(message, inner)
        {
        }

        protected EvaluationException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
