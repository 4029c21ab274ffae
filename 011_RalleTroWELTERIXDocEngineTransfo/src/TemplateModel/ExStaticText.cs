using System.Windows;
using System.Runtime.Serialization;
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.TemplateAbstraction;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.TemplateModel
{
    /// <summary>
    /// Interface for control to display texts, that are not calculated or formed at the output form layout stage
    /// </summary>
    public interface IExStaticText : IExDocEnginePrintableWpfControl, IStaticValueProvider 
    {
        /// <summary>
        /// Gets horizontal alignment of all text lines within text container
        /// </summary>
        HorizontalAlignment HorizontalTextAlignment { get; }
        /// <summary>
        /// Gets vertical alignment of text in text container
        /// </summary>
        VerticalAlignment VerticalTextAlignment { get; }
    }

    /// <summary>
    /// Control to display texts, that are not calculated or formed at the output form layout stage
    /// </summary>
    [DataContract]
    public class ExStaticText : ExDocEnginePrintableWpfControl, IExStaticText
    {
        /// <summary>
        /// Horizontal alignment of all text lines within text container
        /// </summary>
        [DataMember]
        public HorizontalAlignment HorizontalTextAlignment { get; internal set; }
        /// <summary>
        /// Vertical alignment of text within text container
        /// </summary>
        [DataMember]
        public VerticalAlignment VerticalTextAlignment { get; internal set; }
        /// <summary>
        /// Text printed for this control, exposed through IStaticValueProvider. Unlike ExTextBox
        /// there is no BoundTo or NsiBinding here, so the value comes only from the template and
        /// the internal setter keeps it fixed for outside code.
        /// </summary>
        [DataMember]
        public string Value { get; internal set; }
    }
}
