/*
 * Column description of a dynamic table, made of a printable width and a FlexibleWidth flag.
 */
using System.Runtime.Serialization;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.TemplateModel
{
    [DataContract]
    public class ExDynamicColumn : IExDynamicColumn
    {
        [DataMember]
        public double PrintableWidth { get; internal set; }

        [DataMember]
        public bool FlexibleWidth { get; internal set; }
    }
}
