/*
 * Picks a temporary stream for PDF output: a file-backed stream unless configuration enables the
 * adaptive memory model.
 */
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.Utility;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage3
{
    public class TempFileCreator : ITempFileCreator
    {
        public ITempStream CreateTempFile(int expectedPdfPageCount)
        {
            if (!DocEngineConfiguration.Settings.PdfUseAdaptiveMemoryModel)
            {
                return new FileTempStream();
            }
            else
            {
                // The adaptive stream's argument grows by 17 per expected page: 10 pages give 170.
                return new AdaptiveTempStream(expectedPdfPageCount*17);
            }
        }
 
    }
}
