/*
 * Extends the text-box conversion for vulgar fraction controls. After TextBoxConverter's
 * properties are set, it copies the left and right column counts and alignments, the filler symbol
 * and middle text, and the printable sizes, locations, gaps and border width. The generic layer
 * allows further subtypes, while the sealed class fixes the VulgarFraction and ExVulgarFraction
 * pair and exposes one shared Instance.
 */
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.TemplateModel;
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.WpfControls;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage1.XamlToTemplateConverters
{
    internal sealed class VulgarFractionConverter: VulgarFractionConverter<VulgarFraction, ExVulgarFraction>
    {
        private VulgarFractionConverter() {}

        public static readonly IXamlToTemplateElementConverter Instance = new VulgarFractionConverter();
    }

    internal abstract class VulgarFractionConverter<TSource, TTarget>:
        TextBoxConverter<TSource, TTarget>
        where TSource : WpfControls.VulgarFraction
        where TTarget : ExVulgarFraction, new()
    {
        protected override void FillProperties(TSource source, TTarget target, IXamlToTemplateElementConverterFactory converterFactory)
        {
            base.FillProperties(source, target, converterFactory);
            target.LeftColumnCount = source.LeftColumnCount;
            // Alignments are cast by numeric value into TemplateAbstraction.AlignmentType, so both
            // enums must keep the same underlying number for each member.
            target.LeftTextAlignment = (TemplateAbstraction.AlignmentType)source.LeftTextAlignment;
            target.EmptyFillerSymbol = source.EmptyFillerSymbol;
            target.PrintableMiddleWidth = source.PrintableMiddleWidth;
            target.PrintableMiddleLocation = source.PrintableMiddleLocation;
            target.MiddleText = source.MiddleText;
            target.RightColumnCount = source.RightColumnCount;
            target.RightTextAlignment = (TemplateAbstraction.AlignmentType)source.RightTextAlignment;
            target.PrintableRightLocation = source.PrintableRightLocation;
            target.PrintableCellSize = source.PrintableCellSize;
            target.PrintableVerticalCellGap = source.PrintableVerticalCellGap;
            target.PrintableHorizontalCellGap = source.PrintableHorizontalCellGap;
            target.PrintableBorderWidth = source.PrintableBorderWidth;
        }
    }
}
