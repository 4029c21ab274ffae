/*
 * Maps a WpfControls DynamicTableCell to an ExDynamicTableCell. The container base converter fills
 * the shared properties, and then only Column is added. The private constructor leaves Instance,
 * used by the factory, as the sole object.
 */
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.TemplateModel;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage1.XamlToTemplateConverters
{
	internal class DynamicTableCellConverter : ExDocEngineWpfContainerConverter<RalleTro.WELTERIX.DocEngine.Transformation.PDF.WpfControls.DynamicTableCell, ExDynamicTableCell>
	{
		private DynamicTableCellConverter()
		{
		}

		protected override void FillProperties(RalleTro.WELTERIX.DocEngine.Transformation.PDF.WpfControls.DynamicTableCell source, ExDynamicTableCell target, IXamlToTemplateElementConverterFactory converterFactory)
		{
			base.FillProperties(source, target, converterFactory);
			target.Column = source.Column;
		}

		public static readonly IXamlToTemplateElementConverter Instance = new DynamicTableCellConverter();
	}
}
