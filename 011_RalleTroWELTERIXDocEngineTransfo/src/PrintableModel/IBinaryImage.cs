/*
 * Image contract whose content is a string Value, which BinaryImage decodes as Base64.
 */
namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.PrintableModel
{
    internal interface IBinaryImage : IImage
    {
        string Value { get; }
    }
}
