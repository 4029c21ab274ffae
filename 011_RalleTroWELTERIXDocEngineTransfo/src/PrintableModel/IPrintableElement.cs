/*
 * The float position and size that every printable element exposes.
 */
namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.PrintableModel
{
    public interface IPrintableElement
    {
        float Left { get; }

        float Top { get; }

        float Width { get; }

        float Height { get; }
    }
}
