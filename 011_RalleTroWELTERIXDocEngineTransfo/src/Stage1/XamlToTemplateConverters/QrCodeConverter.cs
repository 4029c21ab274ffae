/*
 * Converts a DocEngine QrCode control into an ExQrCode, copying its BoundTo value after the
 * inherited printable, control and name properties.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.TemplateModel;
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.WpfControls;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage1.XamlToTemplateConverters
{
  // Inside the namespace, so it wins over the RalleTro.WELTERIX.DocEngine.QrCode namespace.
  using QrCode = RalleTro.WELTERIX.DocEngine.Transformation.PDF.WpfControls.QrCode;

  /// <summary>
  /// The private constructor leaves Instance as the only way to get this converter, and the type
  /// parameters resolve through the QrCode alias.
  /// </summary>
  internal sealed class QrCodeConverter : ExDocEnginePrintableWpfControlBasedConverter<QrCode, ExQrCode>
  {
    public static readonly IXamlToTemplateElementConverter Instance = new QrCodeConverter();

    private QrCodeConverter()
    {
    }

    #region Overrides of ExDocEnginePrintableWpfControlBasedConverter<QrCode,ExQrCode>

    protected override void FillProperties(QrCode source, ExQrCode target, IXamlToTemplateElementConverterFactory converterFactory)
    {
      base.FillProperties(source, target, converterFactory);
      target.BoundTo = source.BoundTo;
    }
    #endregion
  }
}
