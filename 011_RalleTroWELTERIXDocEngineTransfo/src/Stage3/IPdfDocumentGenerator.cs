/*
 * Writes a printable Document to a target stream as PDF and reports its progress through a partial
 * progress object.
 */
using Jalmevo.WELTERIX.DocEngine.Interaction.ProcessProgress;
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.PrintableModel;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage3
{
    internal interface IPdfDocumentGenerator
    {
        void Generate(Document document, System.IO.Stream targetStream, IProcessProgress partialProgress);
    }
}
