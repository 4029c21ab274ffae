/*
 * Creates named, disposable temporary streams, given the expected PDF page count.
 */
using System;
using System.IO;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage3
{
    public interface ITempFileCreator
    {
        ITempStream CreateTempFile(int expectedPdfPageCount);
    }

    public interface ITempStream : IDisposable
    {
        string Name { get; }
        Stream GetStream();
    }
}
