/*
 * An empty abstract base that groups exporters under TransformerBase.
 */
namespace RalleTro.WELTERIX.DocEngine.Transformation
{
    public abstract class ExporterBase: TransformerBase
    {
    }
}
