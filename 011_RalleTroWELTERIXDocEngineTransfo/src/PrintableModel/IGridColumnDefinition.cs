/*
 * Width of one grid column.
 */
namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.PrintableModel
{
    public interface IGridColumnDefinition
    {
        float Width { get; set; }
    }
}
