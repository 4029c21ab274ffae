/*
 * Maps a WpfControls BarCode to an ExBarCode. The base FillProperties first copies the properties
 * shared by printable controls, and then Value and BoundTo are copied. The private constructor
 * makes Instance, registered in the factory, the only object.
 */
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.TemplateModel;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage1.XamlToTemplateConverters
{
	internal sealed class BarCodeConverter : ExDocEnginePrintableWpfControlBasedConverter<RalleTro.WELTERIX.DocEngine.Transformation.PDF.WpfControls.BarCode, ExBarCode>
	{
		private BarCodeConverter()
		{
		}

		protected override
			void FillProperties(RalleTro.WELTERIX.DocEngine.Transformation.PDF.WpfControls.BarCode source, ExBarCode target, IXamlToTemplateElementConverterFactory converterFactory)
		{
			base.FillProperties(source, target, converterFactory);
			target.Value = source.Value;
			target.BoundTo = source.BoundTo;
		}

		public static readonly IXamlToTemplateElementConverter Instance = new BarCodeConverter();
	}
}
