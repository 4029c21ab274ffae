/*
 * Contract for writing a collection of printable pages into a target stream, using the given
 * document preferences and reporting through an IProcessProgress.
 */
using System.Collections.Generic;
using System.IO;
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.PrintableModel;
using Jalmevo.WELTERIX.DocEngine.Interaction.ProcessProgress;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage3
{
    public interface IPrintableDocumentBuilder
    {
        void BuildPages(Stream targetStream, DocumentPreferences documentPreferences, ICollection<Page> pages, IProcessProgress processProgress);
    }
}
