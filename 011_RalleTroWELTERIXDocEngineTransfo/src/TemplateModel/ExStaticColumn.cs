using System.Runtime.Serialization;
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.TemplateAbstraction;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.TemplateModel
{
    /// <summary>
    /// Information about table columns displayed by DocEngine
    /// </summary>
    public interface IExStaticColumn : IStaticColumn { }

    /// <summary>
    /// Information about table columns displayed by DocEngine
    /// </summary>
    [DataContract]
    public class ExStaticColumn : IExStaticColumn
    {
        /// <summary>
        /// The setters are internal, so outside this assembly a column is read-only once built or
        /// deserialized.
        /// </summary>
        [DataMember]
        public double PrintableWidth { get; internal set; }
        [DataMember]
        public bool FlexibleWidth { get; internal set; }
    }
}
