/*
 * Asks a fixed chain of page providers in order and returns the first page list that is not empty.
 * If every provider yields nothing, it returns a new empty list.
 */
using System.Collections.Generic;
using System.Linq;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage1
{
    internal class CompositePrintablePageProvider : IPrintablePageProvider
    {
        private readonly IPrintablePageProvider[] _providers;

        public CompositePrintablePageProvider(params IPrintablePageProvider[] providers)
        {
            // A chain with no providers is rejected here, so the loop always asks at least one
            // provider.
            if (providers == null || providers.Length == 0)
            {
                throw new System.ArgumentException("providers");
            }
            _providers = providers;
        }

        public IList<PrintableWpfPage> ProcessXamlMetaInfo(string templateHandle, ErrorRegistry errorRegistry)
        {
            foreach (IPrintablePageProvider provider in _providers)
            {
                IList<PrintableWpfPage> pages = provider.ProcessXamlMetaInfo(templateHandle, errorRegistry);
                // Any() is called directly on the result, so each provider must return an empty
                // list, not null. Every provider that is tried writes into the same error
                // registry.
                if (pages.Any())
                    return pages;
            }

            return new List<PrintableWpfPage>();
        }
    }
}
