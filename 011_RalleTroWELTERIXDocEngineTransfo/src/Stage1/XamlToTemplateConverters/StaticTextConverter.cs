/*
 * Maps the project's static text control to ExStaticText. The base converter fills the shared
 * control properties first, and this class then copies the text value and its horizontal and
 * vertical alignment.
 */
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.TemplateModel;
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.WpfControls;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage1.XamlToTemplateConverters
{
    internal class StaticTextConverter : ExDocEnginePrintableWpfControlBasedConverter<StaticText, ExStaticText>
    {
        protected override void FillProperties(StaticText source, ExStaticText target, IXamlToTemplateElementConverterFactory converterFactory)
        {
            base.FillProperties(source, target, converterFactory);
            target.Value = source.Value;
            target.HorizontalTextAlignment = source.HorizontalTextAlignment;
            target.VerticalTextAlignment = source.VerticalTextAlignment;
        }

        public static readonly IXamlToTemplateElementConverter Instance = new StaticTextConverter();
    }
}
