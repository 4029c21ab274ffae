/*
 * UIElement level of the converter chain; it only narrows the type constraints and fills nothing
 * beyond the name.
 */
using System.Windows;
using System.Windows.Controls;
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.TemplateModel;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage1.XamlToTemplateConverters
{
  internal abstract class ExUIElementConverter<TSource, TTarget> : ExDependencyObjectConverter<TSource, TTarget>
    where TSource : UIElement
    where TTarget : ExUIElement, new()
  {
  }
}
