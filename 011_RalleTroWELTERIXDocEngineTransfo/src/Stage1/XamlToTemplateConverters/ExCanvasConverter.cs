/*
 * Declares the converter level for WPF Canvas elements; it adds no properties, so a canvas gets
 * only what the panel and lower levels fill, and a shared instance converts a plain Canvas into an
 * ExCanvas.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.TemplateModel;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage1.XamlToTemplateConverters
{
  internal abstract class ExCanvasConverter<TSource, TTarget> : ExPanelConverter<TSource, TTarget>
    where TSource : Canvas
    where TTarget : ExCanvas, new()
  {

  }


  internal sealed class ExCanvasConverter : ExCanvasConverter<Canvas, ExCanvas>
  {
    public static readonly IXamlToTemplateElementConverter Instance = new ExCanvasConverter();

    private ExCanvasConverter()
    {
    }
  }
}
