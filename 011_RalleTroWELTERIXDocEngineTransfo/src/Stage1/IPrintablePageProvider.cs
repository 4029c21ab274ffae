/*
 * Contract that turns a template handle into printable pages, given an ErrorRegistry to report
 * into.
 */
using System.Collections.Generic;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage1
{
    internal interface IPrintablePageProvider
    {
        IList<PrintableWpfPage> ProcessXamlMetaInfo(string templateHandle, ErrorRegistry errorRegistry);
    }
}
