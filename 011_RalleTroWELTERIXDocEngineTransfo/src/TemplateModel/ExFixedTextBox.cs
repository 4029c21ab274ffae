/*
 * Defines the serializable template model for a fixed-grid text box: its grid counts, cell size,
 * gaps, border width, default cell character and binding path. DataContract serialization writes
 * most values directly. The WPF Size is the exception: it travels as a string through a private
 * contract property. The setters are internal, so code outside the assembly can only read these
 * values.
 */
using System.Runtime.Serialization;
using System.Windows;
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.TemplateAbstraction;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.TemplateModel
{
    public interface IExFixedTextBox : IExDocEnginePrintableWpfControl, IFixedWpfControlInfo
    {
        int RowCount { get; }
        int ColumnCount { get; }
        char DefaultCellCharacter { get; }
        AlignmentType TextAlignment { get; }
        Size PrintableCellSize { get; }
        double PrintableVerticalCellGap { get; }
        double PrintableHorizontalCellGap { get; }
        double PrintableBorderWidth { get; }
    }

    [DataContract]
    public class ExFixedTextBox : ExDocEnginePrintableWpfControl, IExFixedTextBox
    {
        [DataMember]
        public int RowCount { get; internal set; }
        [DataMember]
        public int ColumnCount { get; internal set; }
        [DataMember]
        public char DefaultCellCharacter { get; internal set; }
        [DataMember]
        public AlignmentType TextAlignment { get; internal set; }


        /// <summary>
        /// Left out of the contract because PrintableCellSizeContract carries it as a string under
        /// the same name.
        /// </summary>
        [IgnoreDataMember]
        public Size PrintableCellSize { get; internal set; }
        [DataMember(Name = "PrintableCellSize")]
        private string PrintableCellSizeContract
        {
            get { return ContractConversionHelper.SizeToString(PrintableCellSize); }
            // On deserialization, this setter parses the string back into the Size using the same
            // helper that formats it.
            set { PrintableCellSize = ContractConversionHelper.SizeFromString(value); }
        }
        [DataMember]
        public double PrintableVerticalCellGap { get; internal set; }
        [DataMember]
        public double PrintableHorizontalCellGap { get; internal set; }
        [DataMember]
        public double PrintableBorderWidth { get; internal set; }
        /// <summary>
        /// BoundTo is serialized but is not part of IExFixedTextBox, so callers can reach it only
        /// through the class type.
        /// </summary>
        [DataMember]
        public string BoundTo { get; internal set; }
    }
}
