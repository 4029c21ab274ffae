/*
 * Copies the visual settings shared by WPF Controls, namely border, font, foreground and rotation,
 * onto an ExControl after the lower levels have filled the name. Brushes are reduced to a single
 * ARGB color and the render transform to a rotation angle through extension methods, so only those
 * parts of each value reach the template.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage2;
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.TemplateModel;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage1.XamlToTemplateConverters
{
  internal abstract class ExControlBasedConverter<TSource, TTarget> : ExFrameworkElementConverter<TSource, TTarget>
    where TSource : Control
    where TTarget : ExControl, new()
  {
    protected override void FillProperties(TSource source, TTarget target, IXamlToTemplateElementConverterFactory converterFactory)
    {
      base.FillProperties(source, target, converterFactory);
      target.BorderBrushColor = source.BorderBrush.GetColor().ToArgb();
      target.BorderThickness = source.BorderThickness;
      // Source gives the family name text the FontFamily was built from, not a resolved font.
      target.FontFamily = source.FontFamily.Source;
      target.FontSize = source.FontSize;
      target.FontStyle = source.FontStyle;
      target.FontWeight = source.FontWeight;
      target.ForegroundColor = source.Foreground.GetColor().ToArgb();
      target.RotationDegree = source.RenderTransform.GetRotationDegree();
    }
  }

  internal sealed class ExControlBasedConverter : ExControlBasedConverter<Control, ExControl>
  {
    public static readonly IXamlToTemplateElementConverter Instance = new ExControlBasedConverter();

    private ExControlBasedConverter()
    {
    }
  }
}
