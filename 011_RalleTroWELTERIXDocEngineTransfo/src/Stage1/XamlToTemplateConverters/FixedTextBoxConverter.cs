/*
 * Converts a FixedTextBox into an ExFixedTextBox: after the printable-control values it copies the
 * row and column counts, the default cell character, the alignment, the cell size, the vertical
 * and horizontal gaps between cells, the border width and the BoundTo value.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.TemplateModel;
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.WpfControls;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage1.XamlToTemplateConverters
{
  internal class FixedTextBoxConverter : ExDocEnginePrintableWpfControlBasedConverter<FixedTextBox, ExFixedTextBox>
  {
    public static readonly IXamlToTemplateElementConverter Instance = new FixedTextBoxConverter();

    private FixedTextBoxConverter()
    {
    }

    #region Overrides of ExDocEnginePrintableWpfControlBasedConverter<FixedTextBox,ExFixedTextBox>
    protected override void FillProperties(FixedTextBox source, ExFixedTextBox target, IXamlToTemplateElementConverterFactory converterFactory)
    {
      base.FillProperties(source, target, converterFactory);
      target.RowCount = source.RowCount;
      target.ColumnCount = source.ColumnCount;
      target.DefaultCellCharacter = source.DefaultCellCharacter;
      // The alignment is cast between enums by numeric value, so both enums must keep the same
      // number for each alignment.
      target.TextAlignment = (TemplateAbstraction.AlignmentType)source.TextAlignment;
      target.PrintableCellSize = source.PrintableCellSize;
      target.PrintableVerticalCellGap = source.PrintableVerticalCellGap;
      target.PrintableHorizontalCellGap = source.PrintableHorizontalCellGap;
      target.PrintableBorderWidth = source.PrintableBorderWidth;
      target.BoundTo = source.BoundTo;
    }
    #endregion
  }
}
