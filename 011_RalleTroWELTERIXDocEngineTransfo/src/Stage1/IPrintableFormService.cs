/*
 * Contract that resolves a template handle into page contents held as string-to-string pairs.
 */
using System.Collections.Generic;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage1
{
    internal interface IPrintableFormService
    {
        IDictionary<string, string> GetPrintablePages(string templateHandle);
    }
}
