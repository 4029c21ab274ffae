using System.Runtime.Serialization;
using System.Windows;
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.TemplateAbstraction;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.TemplateModel
{
    /// <summary>
    /// Interface for control to display texts, which contents are defined by input form or external data source
    /// </summary>
    public interface IExTextBox : IExDocEnginePrintableWpfControl, IPrintableBindingInfo, IPrintableNsiBindingInfo
    {
        /// <summary>
        /// Gets horizontal alignment of all the text lines within text container
        /// </summary>
        HorizontalAlignment HorizontalTextAlignment { get; }
        /// <summary>
        /// Gets vertical alignment of text within text container
        /// </summary>
        VerticalAlignment VerticalTextAlignment { get; }
        /// <summary>
        /// Gets value indicates whether scale text
        /// </summary>
        bool ScaleText { get; }
    }

    /// <summary>
    /// Control to display texts, which contents are defined by input form or external data source
    /// </summary>
    [DataContract]
    public class ExTextBox : ExDocEnginePrintableWpfControl, IExTextBox
    {
        /// <summary>
        /// Horizontal alignment of all the text lines within text container
        /// </summary>
        [DataMember]
        public HorizontalAlignment HorizontalTextAlignment { get; internal set; }
        /// <summary>
        /// Vertical alignment of text within text container
        /// </summary>
        [DataMember]
        public VerticalAlignment VerticalTextAlignment { get; internal set; }
        /// <summary>
        /// Value indicates whether scale text
        /// </summary>
        [DataMember]
        public bool ScaleText { get; internal set; }
        /// <summary>
        /// Value that uses for reading/writing data
        /// </summary>
        [DataMember]
        public string BoundTo { get; internal set; }
        /// <summary>
        /// Value that can be replaced by value from DB 
        /// </summary>
        [DataMember]
        public string NsiBinding { get; internal set; }
    }
}
