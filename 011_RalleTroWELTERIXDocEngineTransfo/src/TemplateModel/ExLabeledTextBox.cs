using System.Diagnostics;
using System.Runtime.Serialization;
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.TemplateAbstraction;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.TemplateModel
{
    /// <summary>
    /// Interface for control with text label
    /// </summary>
    public interface IExLabeledTextBox : IExTextBox
    {
        /// <summary>
        /// Gets width of label in pixels
        /// </summary>
        double PrintableLabelWidth { get; }
        /// <summary>
        /// Gets count of display rows
        /// </summary>
        int RowCount { get; }
        /// <summary>
        /// Gets text that should be display in label
        /// </summary>
        string LabelText { get; }
        /// <summary>
        /// Gets value indicates whether to scale text in the value part
        /// </summary>
        bool ScaleTextValue { get; }
    }

    /// <summary>
    /// Control with text label
    /// </summary>
    [DataContract]
    [DebuggerDisplay("LabeledText[{BoundTo}]='{LabelText}'")]
    public class ExLabeledTextBox : ExTextBox, IExLabeledTextBox
    {
        /// <summary>
        /// Width of label in pixels
        /// </summary>
        [DataMember]
        public double PrintableLabelWidth { get; internal set; }
        /// <summary>
        /// Count of display rows
        /// </summary>
        [DataMember]
        public int RowCount { get; internal set; }
        /// <summary>
        /// Text that should be display in label
        /// </summary>
        [DataMember]
        public string LabelText { get; internal set; }
        /// <summary>
        /// Value indicates whether to scale text in the value part
        /// </summary>
        [DataMember]
        public bool ScaleTextValue { get; internal set; }
    }
}
