/*
 * Contract for round-tripping a TemplatePage as text: Serialize writes into a TextWriter, and
 * Deserialize rebuilds a page from a string.
 */
using System.IO;
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.TemplateModel;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage1
{
    public interface ITemplatePageTextSerializer
    {
        void Serialize(TemplatePage templatePage, TextWriter textWriter);
        TemplatePage Deserialize(string content);
    }
}
