/*
 * Extends the text box conversion with label settings: once the text box converter has filled its
 * values, the label width, label text, row count and text scaling value are copied onto an
 * ExLabeledTextBox. The shared instance handles plain LabeledTextBox sources.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.TemplateModel;
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.WpfControls;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage1.XamlToTemplateConverters
{
  internal abstract class LabeledTextBoxConverter<TSource, TTarget> : TextBoxConverter<TSource, TTarget>
    where TSource : LabeledTextBox
    where TTarget : ExLabeledTextBox, new()
  {
    #region Overrides of ExDocEnginePrintableWpfControlBasedConverter<LabeledTextBox,ExLabeledTextBox>

    protected override void FillProperties(TSource source, TTarget target, IXamlToTemplateElementConverterFactory converterFactory)
    {
      base.FillProperties(source, target, converterFactory);
      target.PrintableLabelWidth = source.PrintableLabelWidth;
      target.RowCount = source.RowCount;
      target.LabelText = source.LabelText;
      // The source's ScaleText lands in the target's ScaleTextValue; the names differ on the two
      // sides.
      target.ScaleTextValue = source.ScaleText;
    }

    #endregion
  }

  internal sealed class LabeledTextBoxConverter : LabeledTextBoxConverter<LabeledTextBox, ExLabeledTextBox>
  {
    public static readonly IXamlToTemplateElementConverter Instance = new LabeledTextBoxConverter();

    private LabeledTextBoxConverter()
    {
    }
  }
}
