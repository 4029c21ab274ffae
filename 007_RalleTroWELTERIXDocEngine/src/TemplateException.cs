/*
 * Exception type for template errors. It derives from DocEngineException and is the base of
 * TemplateMetaInfoNotFoundException; its constructors only pass their arguments to the base.
 */
using System;
using System.Runtime.Serialization;

namespace RalleTro.WELTERIX.DocEngine
{
    /// <summary>
    /// API
    /// </summary>
    [Serializable]
    public class TemplateException : DocEngineException
    {
        public TemplateException() { }
        public TemplateException(string message) : base(message) { }
        public TemplateException(string message, Exception inner) : base(message, inner) { }
        protected TemplateException
        ( SerializationInfo info, StreamingContext context )
            : base(info, context)
        { }
    }
}
