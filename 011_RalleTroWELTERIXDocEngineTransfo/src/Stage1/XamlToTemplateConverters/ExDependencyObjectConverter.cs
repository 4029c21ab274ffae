/*
 * Forms the root of the converter hierarchy: Convert checks the source type, creates an empty
 * target and hands both to FillProperties. Each derived level overrides FillProperties and calls
 * base first, so values are filled from this root outward, and this root level sets only the
 * element's name.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.TemplateModel;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage1.XamlToTemplateConverters
{
  internal abstract class ExDependencyObjectConverter<TSource, TTarget> : IXamlToTemplateElementConverter
    where TSource : DependencyObject
    where TTarget: ExDependencyObject, new()
  {
    public IExDependencyObject Convert(DependencyObject source, IXamlToTemplateElementConverterFactory converterFactory)
    {
      var castedSource = source as TSource;
      if (castedSource == null)
      {
        // A source of another type is rejected here instead of being partly converted.
        throw new ArgumentOutOfRangeException("source", source.GetType(), "Type mismatch. Excpected: " + typeof(TSource).FullName);
      }

      var result = new TTarget();
      FillProperties(castedSource, result, converterFactory);

      return result;
    }

    protected virtual void FillProperties(TSource source, TTarget target, IXamlToTemplateElementConverterFactory converterFactory)
    {
      // Reading the dependency property instead of FrameworkElement.Name lets this run for any
      // DependencyObject source.
      target.Name = source.GetValue(FrameworkElement.NameProperty) as string;
    }
  }

  internal sealed class ExDependencyObjectConverter : ExDependencyObjectConverter<DependencyObject, ExDependencyObject>
  {
    public static readonly IXamlToTemplateElementConverter Instance = new ExDependencyObjectConverter();

    private ExDependencyObjectConverter()
    {
    }
  }
}
