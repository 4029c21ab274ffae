using System.Runtime.Serialization;
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.TemplateAbstraction;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.TemplateModel
{
    /// <summary>
    /// Interface for QR-Code control
    /// </summary>
    public interface IExQrCode : IExDocEnginePrintableWpfControl 
    {
        /// <summary>
        /// Gets value that uses for reading/writing data
        /// </summary>
        string BoundTo { get; }
    }

    /// <summary>
    /// QR-Code control
    /// </summary>
    [DataContract]
    public class ExQrCode : ExDocEnginePrintableWpfControl, IExQrCode
    {
        /// <summary>
        /// Value that uses for reading/writing data
        /// </summary>
        [DataMember]
        public string BoundTo { get; internal set; }
    }
}
