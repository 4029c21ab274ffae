/*
 * Exception type for engine configuration errors. It derives from DocEngineException, so handlers
 * for that base catch it too.
 */
using System;
using System.Runtime.Serialization;

namespace RalleTro.WELTERIX.DocEngine
{
    [Serializable]
    public class DocEngineConfigurationException : DocEngineException
    {
        public DocEngineConfigurationException() { }
        public DocEngineConfigurationException( string message ) : base( message ) { }
        public DocEngineConfigurationException( string message, Exception inner ) : base( message, inner ) { }
        /// <summary>
        /// Serialization constructor required for a [Serializable] exception; it restores state
        /// through the base.
        /// </summary>
        protected DocEngineConfigurationException
        ( SerializationInfo info, StreamingContext context )
            : base( info, context )
        { }
    }
}
