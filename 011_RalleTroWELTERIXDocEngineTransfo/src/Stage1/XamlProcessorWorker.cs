namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage1 {
    using System;
    using System.Text.RegularExpressions;
    using System.Windows;
    using System.Windows.Markup;

    public class XamlProcessorWorker {
        internal PrintableWpfPage ProcessXaml(string xamlMetaInfoName, string xaml) {
            // The x:Class attribute is removed because XamlReader.Parse cannot handle it. The
            // pattern stops at the closing quote of the attribute value.
            xaml = Regex.Replace(xaml, "x:Class=\"[^\"]*\"", "");

            DependencyObject controlTree;
            try {
                // A root that is not a DependencyObject gives a null control tree without an
                // error.
                controlTree = XamlReader.Parse(xaml) as DependencyObject;
            }
            catch (Exception exc) {
                throw new Exception("Ошибка сериализации структуры xaml", exc);
            }

            return new PrintableWpfPage(controlTree, xamlMetaInfoName);
        }
    }
}
