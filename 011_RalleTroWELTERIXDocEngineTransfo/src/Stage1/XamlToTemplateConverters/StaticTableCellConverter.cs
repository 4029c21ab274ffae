/*
 * Converts a static table cell, which is a DocEngine container, into an ExStaticTableCell. The
 * container's layout and export values come first, then the cell's row and column, its row and
 * column spans and its border width; no font or border colour values are filled, since the
 * container chain skips the control level.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.TemplateModel;
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.WpfControls;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage1.XamlToTemplateConverters
{
  internal class StaticTableCellConverter : ExDocEngineWpfContainerConverter<StaticTableCell, ExStaticTableCell>
  {
    public static readonly IXamlToTemplateElementConverter Instance = new StaticTableCellConverter();

    private StaticTableCellConverter()
    {
    }

    protected override void FillProperties(StaticTableCell source, ExStaticTableCell target, IXamlToTemplateElementConverterFactory converterFactory)
    {
      base.FillProperties(source, target, converterFactory);
      target.RowSpan = source.RowSpan;
      target.ColSpan = source.ColSpan;
      target.Row = source.Row;
      target.Column = source.Column;
      target.PrintableBorderWidth = source.PrintableBorderWidth;
    }
  }
}
