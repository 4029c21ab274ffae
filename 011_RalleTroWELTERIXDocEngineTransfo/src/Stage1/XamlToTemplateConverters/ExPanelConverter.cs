/*
 * Panel level of the converter chain, between framework elements and canvases; it copies nothing
 * beyond the name, and its shared instance turns any Panel into a plain ExPanel.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.TemplateModel;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage1.XamlToTemplateConverters
{
  internal abstract class ExPanelConverter<TSource, TTarget> : ExFrameworkElementConverter<TSource, TTarget>
    where TSource : Panel
    where TTarget : ExPanel, new()
  {
  }


  internal sealed class ExPanelConverter : ExPanelConverter<Panel, ExPanel>
  {
    public static readonly IXamlToTemplateElementConverter Instance = new ExPanelConverter();

    private ExPanelConverter()
    {
    }
  }
}
