/*
 * Converter dispatch contracts: the factory picks a converter by the source object's runtime type,
 * and each converter receives that factory so nested elements can be converted with it.
 */
using System.Windows;
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.TemplateModel;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage1
{
    internal interface IXamlToTemplateElementConverterFactory
    {
        IXamlToTemplateElementConverter GetConvertor(System.Type sourceObjectType);
    }

    internal interface IXamlToTemplateElementConverter
    {
        IExDependencyObject Convert(DependencyObject source, IXamlToTemplateElementConverterFactory converterFactory);
    }
}
