/*
 * Produces an ExFrameworkElement that carries nothing but the source element's name.
 */
using System.Windows;
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.TemplateModel;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage1.XamlToTemplateConverters
{
    internal class ToExFrameworkElementConverter : IXamlToTemplateElementConverter
    {
        #region IXamlToTemplateElementConvertor members
        private ToExFrameworkElementConverter() {}
        public IExDependencyObject Convert(DependencyObject source, IXamlToTemplateElementConverterFactory converterFactory)
        {
            // Reading through GetValue accepts any DependencyObject, not only a FrameworkElement,
            // and the as string cast yields null when the stored value is not a string.
            return new ExFrameworkElement { Name = source.GetValue(FrameworkElement.NameProperty) as string };
        }

        #endregion

        public static readonly IXamlToTemplateElementConverter Instance = new ToExFrameworkElementConverter();
    }
}
