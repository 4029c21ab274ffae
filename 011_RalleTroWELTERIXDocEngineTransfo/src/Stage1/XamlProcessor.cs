/*
 * Loads the printable XAML meta-infos of a template and turns each into a PrintableWpfPage.
 * LoadMetaInfo refills a name-to-XAML dictionary with the handles kept by
 * GetRequiredMetaInfoTypeHandles, sorted by PageNamesComparer. ProcessXamlMetaInfo calls Prepare
 * and then parses every stored entry with XamlProcessorWorker. A template with no printable forms
 * adds one error to the registry. Each page that fails to parse also adds an error, while the
 * pages that parse are still returned.
 */
namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage1 {
    using System;
    using System.Collections.Generic;
    using System.Text.RegularExpressions;

    internal class XamlProcessor : DocEngineServiceBase {
        /// <summary>
        /// Maps meta-info name to XAML text; it is cleared on each LoadMetaInfo call, so it holds
        /// only the most recently loaded template.
        /// </summary>
        private readonly Dictionary<string, string> _xamlMetaInfos = new Dictionary<string, string>();

        public IList<PrintableWpfPage> ProcessXamlMetaInfo(string templateHandle, ErrorRegistry errorRegistry) {
            this.Prepare(templateHandle);

            IList<PrintableWpfPage> printableWpfPages = new List<PrintableWpfPage>();
            if (this._xamlMetaInfos == null || this._xamlMetaInfos.Count == 0) {
                errorRegistry.RegisterError("Шаблон не содержит печатных форм", "В шаблоне не найден ни один XAML-метаописатель для печати", "", "", PrintableExportErrorType.WpfPagesNotFound);
            }
            else {
                foreach (var xamlName in this._xamlMetaInfos.Keys) {
                    var printablePage = this.ProcessXaml(xamlName, this._xamlMetaInfos[xamlName], errorRegistry);
                    // Pages that failed to parse come back as null from ProcessXaml and are left
                    // out, so the list can be shorter than the number of forms.
                    if (printablePage != null) {
                        printableWpfPages.Add(printablePage);
                    }
                }
            }

            return printableWpfPages;
        }

        protected virtual ICollection<string> GetRequiredMetaInfoTypeHandles(string templateHandle) {
            var allMetaInfoTypeHandles = this.MetaInfoProvider.GetTemplateMetaInfoTypeHandles(templateHandle);

            // Оставляем только метаописатели печатных форм.
            var regexPrintableXamlName = new Regex(@"PrintablePage_[\d]{1,}.xaml?$");
            // For example, a handle ending in PrintablePage_12.xaml is kept, while
            // PrintablePage_.xaml, with no digits after the underscore, is dropped.
            var printableXamlList = new List<string>();
            foreach (var metaInfoTypeHandle in allMetaInfoTypeHandles) {
                if (regexPrintableXamlName.IsMatch(metaInfoTypeHandle)) {
                    printableXamlList.Add(metaInfoTypeHandle);
                }
            }

            var printableXamlNames = printableXamlList.ToArray();
            // Page order comes from PageNamesComparer, not from the order in which the provider
            // returned the handles.
            Array.Sort(printableXamlNames, new PageNamesComparer());

            return printableXamlNames;
        }

        protected override void LoadMetaInfo(string templateHandle) {
            base.LoadMetaInfo(templateHandle);

            // The dictionary is cleared before refilling so that entries from a previously loaded
            // template do not remain; Add throws if the handle list contains a duplicate.
            this._xamlMetaInfos.Clear();

            // Отбираем метаописатели форм печати.
            var printableXamlNames = this.GetRequiredMetaInfoTypeHandles(templateHandle);

            foreach (var metaInfoXamlName in printableXamlNames) {
                var xamlMetaInfo = this.MetaInfoProvider.GetDocumentMetaInfo(templateHandle, metaInfoXamlName);
                this._xamlMetaInfos.Add(metaInfoXamlName, xamlMetaInfo);
            }
        }

        protected virtual PrintableWpfPage ProcessXaml(string xamlMetaInfoName, string xaml, ErrorRegistry errorRegistry) {
            try {
                return new XamlProcessorWorker().ProcessXaml(xamlMetaInfoName, xaml);
            }
            catch (Exception exc) {
                errorRegistry.RegisterError(exc.Message, exc.ToString(), "Метаинформация печатной формы", xamlMetaInfoName);
            }

            return null;
        }
    }
}
