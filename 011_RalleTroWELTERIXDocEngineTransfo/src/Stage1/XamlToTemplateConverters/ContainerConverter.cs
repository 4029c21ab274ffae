/*
 * Maps a WpfControls Container to an ExContainer. The container base converter fills the shared
 * properties, and then the binding, repetition, displacement, predecessor, location and condition
 * values are copied. The factory reaches it through the single Instance.
 */
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage1;
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.TemplateModel;
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.WpfControls;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage1.XamlToTemplateConverters
{
	internal sealed class ContainerConverter : ExDocEngineWpfContainerConverter<Container, ExContainer>
	{
		private ContainerConverter()
		{
		}

		protected override
			void FillProperties(RalleTro.WELTERIX.DocEngine.Transformation.PDF.WpfControls.Container source, ExContainer target, IXamlToTemplateElementConverterFactory converterFactory)
		{
			base.FillProperties(source, target, converterFactory);
			target.BoundTo = source.BoundTo;
			target.Multiple = source.Multiple;
			target.PrintableDisplacementDR = source.PrintableDisplacementDR;
			target.Predecessor = source.Predecessor;
			target.FlexibleLocation = source.FlexibleLocation;
			// The cast reads Condition as declared on DocEngineWpfContainer, which selects that
			// member even if Container declares its own member of the same name.
			target.Condition = ((DocEngineWpfContainer)source).Condition;
		}

		public static readonly IXamlToTemplateElementConverter Instance = new ContainerConverter();
	}
}
