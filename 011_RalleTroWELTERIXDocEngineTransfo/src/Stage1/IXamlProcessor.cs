/*
 * Has the same dictionary-in shape as IXamlConversionProcessor but produces OldPrintableWpfPage
 * objects instead.
 */
using System.Collections.Generic;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage1
{
    internal interface IXamlProcessor
    {
        IList<OldPrintableWpfPage> ProcessXamlMetaInfo(IDictionary<string, string> printablePages, ErrorRegistry errorRegistry);
    }
}
