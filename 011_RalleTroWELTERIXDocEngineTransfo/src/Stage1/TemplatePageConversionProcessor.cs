/*
 * Turns each serialized page text into a TemplatePage through the injected serializer and keeps
 * the page key beside it.
 */
using System.Collections.Generic;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage1
{
	internal class TemplatePageConversionProcessor : IXamlConversionProcessor
	{
		private readonly ITemplatePageTextSerializer _serializer;

		public TemplatePageConversionProcessor(ITemplatePageTextSerializer serializer)
		{
			_serializer = serializer;
		}

		public IList<PrintableWpfPage> ProcessXamlMetaInfo(IDictionary<string, string> printablePages, ErrorRegistry errorRegistry)
		{
			var pages = new List<PrintableWpfPage>();
			foreach (var xamlMetaInfo in printablePages)
			{
				try
				{
					pages.Add(new PrintableWpfPage(_serializer.Deserialize(xamlMetaInfo.Value), xamlMetaInfo.Key));
				}
				catch (TemplateReadException ex)
				{
					errorRegistry.RegisterError("Ошибка при чтении шаблона печатной формы в виде TemplatePage", ex.Message, _serializer.GetType().Name, xamlMetaInfo.Key);
					// On the first read failure the error is registered with the serializer's type
					// name and the page key, and an empty list is returned, which drops pages
					// already read; other exception types propagate.
					return new List<PrintableWpfPage>();
				}
			}

			return pages;
		}
	}
}
