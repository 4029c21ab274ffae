using System.Runtime.Serialization;
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.TemplateAbstraction;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.TemplateModel
{
    /// <summary>
    /// Interface for control for drawing rectangles
    /// </summary>
    public interface IExRectangle : IExDocEnginePrintableWpfControl
    {
        /// <summary>
        /// Gets a value indicating whether the rectangle should be filled
        /// </summary>
        bool Filled { get; }
    }

    /// <summary>
    /// Control for drawing rectangles
    /// </summary>
    [DataContract]
    public class ExRectangle : ExDocEnginePrintableWpfControl, IExRectangle
    {
        /// <summary>
        /// Gets or sets a value indicating whether the rectangle should be filled
        /// </summary>
        [DataMember]
        public bool Filled { get; internal set; }
    }
}
