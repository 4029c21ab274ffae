/*
 * Turns a page element into a TemplatePage by reading its PageDescriptor resource and copying the
 * descriptor's section, numbering, orientation, border and export settings into an
 * ExPageDescriptor. Unlike the other converters it does not use the generic base chain, so no type
 * check is made and the page's name and visual properties are not copied.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.TemplateModel;
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.WpfControls;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage1.XamlToTemplateConverters
{
  internal class PageToTemplatePageConverter : IXamlToTemplateElementConverter
  {
    public static readonly IXamlToTemplateElementConverter Instance = new PageToTemplatePageConverter();

    private PageToTemplatePageConverter()
    {
    }

    public IExDependencyObject Convert(DependencyObject source, IXamlToTemplateElementConverterFactory converterFactory)
    {
      var descriptor = GetDescriptor(source);
      // A missing descriptor is passed on as null, and the TemplatePage is still created.
      return new TemplatePage(ConvertPageDescriptor(descriptor));
    }
    private ExPageDescriptor ConvertPageDescriptor(PageDescriptor pageDescriptor)
    {
      if (pageDescriptor == null)
      {
        return null;
      }
      return new ExPageDescriptor()
               {
      BoundTo = pageDescriptor.BoundTo,
      GroupName = pageDescriptor.GroupName,
      OptionalExportCondition = pageDescriptor.OptionalExportCondition,
      Orientation = pageDescriptor.Orientation,
      PageNumber = pageDescriptor.PageNumber,
      SectionIsMultiple = pageDescriptor.SectionIsMultiple,
      SectionIsOptional = pageDescriptor.SectionIsOptional,
      SectionName = pageDescriptor.SectionName,
      StandardPageBorder = pageDescriptor.StandardPageBorder,
      SectionIsDynamicNumeration = pageDescriptor.SectionIsDynamicNumeration
               };
    }

    private PageDescriptor GetDescriptor(DependencyObject dependencyObject)
    {
      var frameworkElement = dependencyObject as FrameworkElement;
      if (frameworkElement != null)
      {
        // Only this element's own resource dictionary is searched, not parent or application
        // resources; a missing key or a resource of another type gives null instead of an
        // exception.
        return frameworkElement.Resources["PageDescriptor"] as PageDescriptor;
      }
      return null;
    }
  }
}
