/*
 * Converts a Line control into an ExLine using only the inherited printable, control and name
 * properties; no line-specific values are copied.
 */
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.TemplateModel;
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.WpfControls;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage1.XamlToTemplateConverters
{
  internal class LineConverter : ExDocEnginePrintableWpfControlBasedConverter<Line, ExLine>
  {
    public static readonly IXamlToTemplateElementConverter Instance = new LineConverter();
    #region Constructor
    private LineConverter()
   {
    }
  #endregion
  }
}
