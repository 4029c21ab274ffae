/*
 * Signals a DataPath that cannot be used and carries that path alongside the message. For
 * serialization, the path is stored as its string form under the key "dataPath" and parsed back
 * when the exception is rebuilt. Message appends the path to the base text.
 */
using System;
using System.Runtime.Serialization;

namespace RalleTro.WELTERIX.DocEngine
{
    [Serializable]
    public class InvalidDataPathException : Exception
    {
        public DataPath DataPath { get; private set; }

        public InvalidDataPathException()
        {
        }

        public InvalidDataPathException(string message, DataPath dataPath)
            : base(message)
        {
            DataPath = dataPath;
        }

        public InvalidDataPathException(string message, DataPath dataPath, Exception inner)
            : base(message, inner)
        {
            DataPath = dataPath;
        }

        protected InvalidDataPathException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            var pathAsString  = info.GetValue("dataPath", typeof(string)) as string;
            DataPath = DataPath.Parse(pathAsString, false);
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            // This key must match the one the serialization constructor reads, or the path is lost
            // on deserialization.
            info.AddValue("dataPath", DataPath.PathAsString);
        }

        public override string Message
        {
            get { return base.Message + " Путь: '" + (string) DataPath + "'"; }
        }
    }
}
