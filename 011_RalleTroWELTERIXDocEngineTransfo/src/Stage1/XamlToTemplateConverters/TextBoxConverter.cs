/*
 * Converts the project's own TextBox control, which is aliased over the WPF one, into ExTextBox.
 * The generic base copies binding, scaling and alignment settings on top of the shared control
 * properties, so subclasses such as VulgarFractionConverter inherit them. The sealed class fixes
 * the concrete pair of types and exposes a single Instance.
 */
using System.Windows;
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.TemplateAbstraction;
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.TemplateModel;
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.WpfControls;
using TextBox = RalleTro.WELTERIX.DocEngine.Transformation.PDF.WpfControls.TextBox;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage1.XamlToTemplateConverters
{
    internal sealed class TextBoxConverter: TextBoxConverter<TextBox, ExTextBox>
    {
        private TextBoxConverter() {}

        public static readonly IXamlToTemplateElementConverter Instance = new TextBoxConverter();
    }

    /// <summary>
    /// Derive from this generic form to convert a TextBox subtype while keeping these copied
    /// properties.
    /// </summary>
    internal abstract class TextBoxConverter<TSource, TTarget> :
        ExDocEnginePrintableWpfControlBasedConverter<TSource, TTarget>
        where TSource: TextBox
        where TTarget : ExTextBox, new()
    {
        protected override void FillProperties(TSource source, TTarget target,
            IXamlToTemplateElementConverterFactory converterFactory)
        {
            base.FillProperties(source, target, converterFactory);
            target.BoundTo = source.BoundTo;
            target.NsiBinding = source.NsiBinding;
            target.ScaleText = source.ScaleText;
            target.HorizontalTextAlignment = source.HorizontalTextAlignment;
            target.VerticalTextAlignment = source.VerticalTextAlignment;
        }
    }
}
