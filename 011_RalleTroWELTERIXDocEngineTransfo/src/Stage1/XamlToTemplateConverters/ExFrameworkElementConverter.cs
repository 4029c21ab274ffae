/*
 * Framework-element level of the converter chain; it adds no properties, so a FrameworkElement
 * source is converted with only its name. The control-based and panel-based converters build on
 * this level along separate branches.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.TemplateModel;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage1.XamlToTemplateConverters
{
  internal abstract class ExFrameworkElementConverter<TSource, TTarget> : ExUIElementConverter<TSource, TTarget>
    where TSource : FrameworkElement
    where TTarget: ExFrameworkElement, new()
  {
  }

  internal sealed class ExFrameworkElementConverter : ExFrameworkElementConverter<FrameworkElement, ExFrameworkElement>
  {
    public static readonly IXamlToTemplateElementConverter Instance = new ExFrameworkElementConverter();

    private ExFrameworkElementConverter()
    {
    }
  }
}
