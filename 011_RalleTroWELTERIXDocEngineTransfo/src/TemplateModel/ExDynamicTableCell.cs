/*
 * A container cell of a dynamic table, placed in the column given by Column.
 */
using System.Runtime.Serialization;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.TemplateModel
{
    [DataContract]
    public class ExDynamicTableCell : ExDocEngineWpfContainer, IExDynamicTableCell
    {
        [DataMember]
        public int Column { get; internal set; }
    }
}
