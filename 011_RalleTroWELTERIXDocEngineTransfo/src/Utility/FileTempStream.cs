/*
 * Creates an empty temporary file and holds one read-write stream on it for callers; Dispose
 * closes that stream first, because the file cannot be deleted while this handle holds it open.
 */
using System.IO;
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage3;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.Utility
{
    /// <summary>
    /// Temporary output in a new temp file, which is deleted on Dispose.
    /// </summary>
    public class FileTempStream : ITempStream
    {
        private readonly FileStream _stream;

        public FileTempStream()
        {
            Name = Path.GetTempFileName();
            // Open rather than Create is enough here, since GetTempFileName has already created
            // the file with zero bytes.
            _stream = new FileStream(Name, FileMode.Open, FileAccess.ReadWrite);
        }

        public string Name { get; private set; }

        /// <summary>
        /// Every call returns the same stream, so all callers share one read/write position.
        /// </summary>
        public Stream GetStream()
        {
            return _stream;
        }

        public void Dispose()
        {
            _stream.Dispose();
            File.Delete(Name);
        }
    }
}
