/*
 * Maps a WpfControls BinaryImage to an ExBinaryImage. The base FillProperties copies the common
 * printable-control properties first, and then BoundTo and Value are copied. The factory uses the
 * single Instance, because the constructor is private.
 */
namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage1.XamlToTemplateConverters
{
	using RalleTro.WELTERIX.DocEngine.Transformation.PDF.TemplateModel;

	internal sealed class BinaryImageConverter : ExDocEnginePrintableWpfControlBasedConverter<RalleTro.WELTERIX.DocEngine.Transformation.PDF.WpfControls.BinaryImage, ExBinaryImage>
	{
		private BinaryImageConverter()
		{
		}

		protected override
			void FillProperties(RalleTro.WELTERIX.DocEngine.Transformation.PDF.WpfControls.BinaryImage source, ExBinaryImage target, IXamlToTemplateElementConverterFactory converterFactory)
		{
			base.FillProperties(source, target, converterFactory);
			target.BoundTo = source.BoundTo;
			target.Value = source.Value;
		}

		public static readonly IXamlToTemplateElementConverter Instance = new BinaryImageConverter();
	}
}
