using System;
using System.IO;
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage3;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.Utility
{
    /// <summary>
    /// Temporary output kept in memory, its buffer sized beforehand from the expected size.
    /// </summary>
    public class AdaptiveTempStream : ITempStream
    {
        private readonly MemoryStream _stream;

        /// <param name="expectedSizeKb">Expected size of the output in kilobytes.</param>
        public AdaptiveTempStream(int expectedSizeKb)
        {
            Name = Guid.NewGuid().ToString("N");
            _stream = new MemoryStream(Math.Max(expectedSizeKb, 0) * 1024);
        }

        public string Name { get; private set; }

        public Stream GetStream()
        {
            return _stream;
        }

        public void Dispose()
        {
            _stream.Dispose();
        }
    }
}
