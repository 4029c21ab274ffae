/*
 * Root exception of the document engine; the other engine exceptions here derive from it, directly
 * or through TemplateException.
 */
using System;
using System.Runtime.Serialization;

namespace RalleTro.WELTERIX.DocEngine
{
    /// <summary>
    /// FS DocEngine API
    /// </summary>
    [Serializable]
    public class DocEngineException : Exception
    {
        public DocEngineException() { }
        public DocEngineException( string message ) : base( message ) { }
        public DocEngineException( string message, Exception inner ) : base( message, inner ) { }
        /// <summary>
        /// Standard serialization constructor, needed so the [Serializable] type can be
        /// deserialized.
        /// </summary>
        protected DocEngineException
        ( SerializationInfo info, StreamingContext context )
            : base( info, context )
        { }
    }
}
