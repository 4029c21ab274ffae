/*
 * An empty abstract base that groups importers under TransformerBase.
 */
namespace RalleTro.WELTERIX.DocEngine.Transformation
{
    public abstract class ImporterBase: TransformerBase
    {
    }
}
