/*
 * Contract for storing page lists per template key: UpdateCache records a list, and
 * GetIfNotChanged reads one back for the same key.
 */
using System.Collections.Generic;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage1
{
    internal interface IPrintableFormCache
    {
        IList<PrintableWpfPage> GetIfNotChanged(PrintableTemplateKey key);
        void UpdateCache(PrintableTemplateKey key, IList<PrintableWpfPage> templatePages);
    }
}
