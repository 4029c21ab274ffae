/*
 * Supplies printable WPF pages for a template handle and reuses an earlier conversion when the
 * cache still holds one for the same key. It always reads the page map from the form service
 * first. It then builds a key from the handle and that map, and runs the XAML conversion and
 * stores its result only on a cache miss.
 */
using System.Collections.Generic;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage1
{
    internal class CachedPrintablePageProvider : IPrintablePageProvider
    {
        private readonly IPrintableFormService _printableFormService;
        private readonly IXamlConversionProcessor _xamlConversionProcessor;
        private readonly IPrintableFormCache _cache;

        public CachedPrintablePageProvider(IPrintableFormService printableFormService, IXamlConversionProcessor xamlConversionProcessor,
            IPrintableFormCache cache)
        {
            _printableFormService = printableFormService;
            _xamlConversionProcessor = xamlConversionProcessor;
            _cache = cache;
        }

        public IList<PrintableWpfPage> ProcessXamlMetaInfo(string templateHandle, ErrorRegistry errorRegistry)
        {
            IDictionary<string, string> printablePages = _printableFormService.GetPrintablePages(templateHandle);
            PrintableTemplateKey key = new PrintableTemplateKey(templateHandle, printablePages);
            // Only null counts as a miss, so a cached empty list is returned as it is and the
            // conversion does not run again.
            IList<PrintableWpfPage> cached = _cache.GetIfNotChanged(key);
            if (cached == null)
            {
                cached = _xamlConversionProcessor.ProcessXamlMetaInfo(printablePages, errorRegistry);
                _cache.UpdateCache(key, cached);
            }
            return cached;
        }
    }
}
