using System.Runtime.Serialization;
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.WpfControls.TemplateAbstraction;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.TemplateModel
{
    /// <summary>
    /// Information about table rows displayed by DocEngine
    /// </summary>
    public interface IExStaticRow : IStaticRow { }

    /// <summary>
    /// Information about table rows displayed by DocEngine
    /// </summary>
    [DataContract]
    public class ExStaticRow : IExStaticRow
    {
        /// <summary>
        /// The setters are internal, so outside this assembly a row is read-only once built or
        /// deserialized.
        /// </summary>
        [DataMember]
        public double PrintableHeight { get; internal set; }
        [DataMember]
        public bool FlexibleHeight { get; internal set; }
    }
}
