/*
 * Serializable template model of a bar code control that adds Value and BoundTo strings to the
 * printable control.
 */
using System.Runtime.Serialization;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.TemplateModel
{
    [DataContract]
    public class ExBarCode : ExDocEnginePrintableWpfControl, IExBarCode
    {
        [DataMember]
        public string Value { get; set; }

        [DataMember]
        public string BoundTo { get; internal set; }
    }
}
