/*
 * Maps a WpfControls Date to an ExDate. After the base printable-control properties are copied,
 * the five Printable layout values for component gap, cell size, vertical and horizontal cell gaps
 * and border width are copied, followed by BoundTo.
 */
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.TemplateModel;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage1.XamlToTemplateConverters
{
	internal class DateConverter : ExDocEnginePrintableWpfControlBasedConverter<RalleTro.WELTERIX.DocEngine.Transformation.PDF.WpfControls.Date, ExDate>
	{
		protected override void FillProperties(RalleTro.WELTERIX.DocEngine.Transformation.PDF.WpfControls.Date source, ExDate target, IXamlToTemplateElementConverterFactory converterFactory)
		{
			base.FillProperties(source, target, converterFactory);
			target.PrintableDateComponentHorizontalGap = source.PrintableDateComponentHorizontalGap;
			target.PrintableCellSize = source.PrintableCellSize;
			target.PrintableVerticalCellGap = source.PrintableVerticalCellGap;
			target.PrintableHorizontalCellGap = source.PrintableHorizontalCellGap;
			target.PrintableBorderWidth = source.PrintableBorderWidth;
			target.BoundTo = source.BoundTo;
		}

		/// <summary>
		/// Unlike the other converters in this namespace, the constructor is public, so instances
		/// other than Instance can be created; the factory registers Instance.
		/// </summary>
		public DateConverter()
		{
		}

		public static readonly IXamlToTemplateElementConverter Instance = new DateConverter();
	}
}
