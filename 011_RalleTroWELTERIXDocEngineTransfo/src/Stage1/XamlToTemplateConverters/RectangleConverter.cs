/*
 * Converts a DocEngine Rectangle into an ExRectangle, copying only the Filled setting beyond the
 * inherited printable, control and name properties. The base's constraint to printable DocEngine
 * controls means Rectangle here is the WpfControls type, not a WPF shape.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.TemplateModel;
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.WpfControls;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage1.XamlToTemplateConverters
{
  internal sealed class RectangleConverter : ExDocEnginePrintableWpfControlBasedConverter<Rectangle, ExRectangle>
  {
    public static readonly IXamlToTemplateElementConverter Instance = new RectangleConverter();

    private RectangleConverter()
    {
    }

    protected override void FillProperties(Rectangle source, ExRectangle target, IXamlToTemplateElementConverterFactory converterFactory)
    {
      base.FillProperties(source, target, converterFactory);
      target.Filled = source.Filled;
    }
  }
}
