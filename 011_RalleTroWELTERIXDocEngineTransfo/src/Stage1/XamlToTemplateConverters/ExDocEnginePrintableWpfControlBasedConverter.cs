/*
 * Adds the placement, sizing, ordering and export settings shared by DocEngine printable controls
 * on top of the font and border values filled at the control level. The table, fixed text box,
 * line, rectangle and QR code converters derive from this level, so each of them gets these values
 * before its own.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.TemplateModel;
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.WpfControls;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage1.XamlToTemplateConverters
{
  internal abstract class ExDocEnginePrintableWpfControlBasedConverter<TSource, TTarget> : ExControlBasedConverter<TSource, TTarget>
    where TSource : DocEnginePrintableWpfControl
    where TTarget : ExDocEnginePrintableWpfControl, new()
  {
    protected override void FillProperties(TSource source, TTarget target, IXamlToTemplateElementConverterFactory converterFactory)
    {
      base.FillProperties(source, target, converterFactory);
      target.Repeat = source.Repeat;
      target.ExportToPrintableModel = source.ExportToPrintableModel;
      target.PrintableDisplacementDR = source.PrintableDisplacementDR;
      // Predecessor is copied as it is; nothing here resolves it to another element.
      target.Predecessor = source.Predecessor;
      target.FlexibleLocation = source.FlexibleLocation;
      target.PrintableSize = source.PrintableSize;
      target.PrintableLocation = source.PrintableLocation;
    }
  }

  internal sealed class ExDocEnginePrintableWpfControlBasedConverter : ExDocEnginePrintableWpfControlBasedConverter<DocEnginePrintableWpfControl, ExDocEnginePrintableWpfControl>
  {
    public static readonly IXamlToTemplateElementConverter Instance = new ExDocEnginePrintableWpfControlBasedConverter();
    private ExDocEnginePrintableWpfControlBasedConverter()
    {
    }
  }
}
