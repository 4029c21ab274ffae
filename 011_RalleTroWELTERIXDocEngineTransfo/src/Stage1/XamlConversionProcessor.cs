/*
 * Converts pages in two steps. First the injected IXamlProcessor builds WPF control trees from the
 * page texts. Then each tree is mapped to a TemplatePage through
 * WpfControlTreeToTemplateModelConverter and the converter factory. The error registry goes only
 * to the first step; the second signals problems by throwing.
 */
using System.Collections.Generic;
using System.Linq;
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.TemplateModel;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage1
{
	internal class XamlConversionProcessor : IXamlConversionProcessor
	{
		private readonly IXamlProcessor _xamlProcessor;
		private readonly IXamlToTemplateElementConverterFactory _xamlToTemplateElementConverterFactory;

		public XamlConversionProcessor(IXamlProcessor xamlProcessor, IXamlToTemplateElementConverterFactory xamlToTemplateElementConverterFactory)
		{
			_xamlProcessor = xamlProcessor;
			_xamlToTemplateElementConverterFactory = xamlToTemplateElementConverterFactory;
		}

		public IList<PrintableWpfPage> ProcessXamlMetaInfo(IDictionary<string, string> printablePages, ErrorRegistry errorRegistry)
		{
			var oldPages = _xamlProcessor.ProcessXamlMetaInfo(printablePages, errorRegistry);
			// ToList runs every conversion before returning, so an exception from any page
			// surfaces here and no partial list is returned.
			return oldPages.Select(ConvertPrintablePage).ToList();
		}

		private PrintableWpfPage ConvertPrintablePage(OldPrintableWpfPage arg)
		{
			// The page key is carried over unchanged, so each result stays linked to its source
			// meta-info.
			return new PrintableWpfPage(ConvertPage(arg.ControlTreeRoot as System.Windows.DependencyObject), arg.PrintablePageFile);
		}

		private TemplatePage ConvertPage(System.Windows.DependencyObject dependencyObject)
		{
			var resultRoot = WpfControlTreeToTemplateModelConverter.ConvertAbstractTree(dependencyObject, _xamlToTemplateElementConverterFactory);
			var page = resultRoot as TemplatePage;
			// Any other result type, for example the frame element produced for a root type
			// without a registered converter, throws NotSupportedException naming both the source
			// and the result type.
			if (page == null)
			{
				throw new System.NotSupportedException($"Корневой элемент шаблона должен конвертироваться в TemplatePage. Корневой элемент имеет тип: {dependencyObject.GetType()} Был сконвертирован в: {resultRoot.GetType()}");
			}

			return page;
		}
	}
}
