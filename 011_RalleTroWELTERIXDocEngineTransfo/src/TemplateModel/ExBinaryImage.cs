/*
 * Serializable template model of a binary image control that adds Value and BoundTo strings, both
 * settable only inside this assembly.
 */
using System.Runtime.Serialization;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.TemplateModel
{
    [DataContract]
    public class ExBinaryImage : ExDocEnginePrintableWpfControl, IExBinaryImage
    {
        [DataMember]
        public string Value { get; internal set; }

        [DataMember]
        public string BoundTo { get; internal set; }
    }
}
