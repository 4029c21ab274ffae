/*
 * Defines exporters that write a list of XML representations to a stream; the three-argument
 * overload calls the abstract four-argument one with a NullProcessProgress.
 */
using System.Collections.Generic;
using System.IO;
using Jalmevo.WELTERIX.DocEngine.Interaction.ProcessProgress;

namespace RalleTro.WELTERIX.DocEngine.Transformation
{
    public abstract class BinaryExporterBase: ExporterBase
    {                                                                        
        public abstract void Export(IList<XmlRepresentation> source, Stream targetStream, TransformationProtocol protocol, IProcessProgress processProgress);

        public virtual void Export(IList<XmlRepresentation> source, Stream targetStream, TransformationProtocol protocol)
        {
            // Subclasses implement only the progress-aware overload, and this one passes in a
            // progress sink that does nothing.
            Export(source, targetStream, protocol, new NullProcessProgress());
        }
    }
}
