/*
 * Contract that turns a dictionary of page strings into PrintableWpfPage objects, with an
 * ErrorRegistry for reporting.
 */
using System.Collections.Generic;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage1
{
    internal interface IXamlConversionProcessor
    {
        IList<PrintableWpfPage> ProcessXamlMetaInfo(IDictionary<string, string> printablePages, ErrorRegistry errorRegistry);
    }
}
