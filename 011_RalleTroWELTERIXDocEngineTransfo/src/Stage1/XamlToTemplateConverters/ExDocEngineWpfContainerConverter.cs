/*
 * Fills the orientation, size, location, repeat, condition and export settings of DocEngine
 * container panels on top of the canvas chain. Because that chain runs through the panel and
 * framework-element levels and not the control level, a container gets its name and these values
 * but no font, border or color properties. The shared instance handles plain DocEngineWpfContainer
 * sources, and static table cells extend this level.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.TemplateModel;
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.WpfControls;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage1.XamlToTemplateConverters
{
  internal abstract class ExDocEngineWpfContainerConverter<TSource, TTarget> : ExCanvasConverter<TSource, TTarget>
    where TSource : DocEngineWpfContainer
    where TTarget : ExDocEngineWpfContainer, new()
  {
    protected override void FillProperties(TSource source, TTarget target, IXamlToTemplateElementConverterFactory converterFactory)
    {
      base.FillProperties(source, target, converterFactory);
      target.Orientation = source.Orientation;
      target.ExportToPrintableModel = source.ExportToPrintableModel;
      target.PrintableSize = source.PrintableSize;
      target.PrintableLocation = source.PrintableLocation;
      target.Repeat = source.Repeat;
      target.Condition = source.Condition;
    }
  }

  internal sealed class ExDocEngineWpfContainerConverter : ExDocEngineWpfContainerConverter<DocEngineWpfContainer, ExDocEngineWpfContainer>
  {
    public static readonly IXamlToTemplateElementConverter Instance = new ExDocEngineWpfContainerConverter();

    private ExDocEngineWpfContainerConverter()
    {
    }
  }
}
