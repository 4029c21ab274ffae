/*
 * Adds no members to ExPanel and exists only as a distinct contract type.
 */
using System.Runtime.Serialization;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.TemplateModel
{
    [DataContract]
    public class ExCanvas : ExPanel, IExCanvas
    {
    }
}
