using System.Runtime.Serialization;
using System.Windows;
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.TemplateAbstraction;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.TemplateModel
{
    /// <summary>
    /// Interface for control to physically print vulgar fractions or any other appropriate data, which is being 
    /// input in NUM/DEN format
    /// </summary>
    public interface IExVulgarFraction : IExTextBox, IFixedWpfControlInfo
    {
        /// <summary>
        /// Gets count of columns displaying numerator
        /// </summary>
        int LeftColumnCount { get; }
        /// <summary>
        /// Gets horizontal alignment of numerator
        /// </summary>
        AlignmentType LeftTextAlignment { get; }
        /// <summary>
        /// Gets filler symbol
        /// </summary>
        char EmptyFillerSymbol { get; }
        /// <summary>
        /// Gets distance between the face part and the local origin along the X grid axis
        /// </summary>
        double PrintableMiddleWidth { get; }
        /// <summary>
        /// Gets location of grid between numerator and denominator
        /// </summary>
        Point PrintableMiddleLocation { get; }
        /// <summary>
        /// Gets symbol put in the middle cell
        /// </summary>
        string MiddleText { get; }
        /// <summary>
        /// Gets count of columns displaying denominator
        /// </summary>
        int RightColumnCount { get; }
        /// <summary>
        /// Gets horisontal alignment of denominator
        /// </summary>
        AlignmentType RightTextAlignment { get; }
        /// <summary>
        /// Gets location of grid containing denominator
        /// </summary>        
        Point PrintableRightLocation { get; }
    }

    /// <summary>
    /// Control to physically print vulgar fractions or any other appropriate data, which is being 
    /// input in NUM/DEN format
    /// </summary>
    [DataContract]
    public class ExVulgarFraction : ExTextBox, IExVulgarFraction
    {
        /// <summary>
        /// Count of columns displaying numerator
        /// </summary>
        [DataMember]
        public int LeftColumnCount { get; internal set; }
        /// <summary>
        /// Horizontal alignment of the numerator within its LeftColumnCount cells.
        /// </summary>
        [DataMember]
        public AlignmentType LeftTextAlignment { get; internal set; }
        /// <summary>
        /// Filler symbol
        /// </summary>
        [DataMember]
        public char EmptyFillerSymbol { get; internal set; }
        /// <summary>
        /// Distance between the face part and the local origin along the X grid axis
        /// </summary>
        [DataMember]
        public double PrintableMiddleWidth { get; internal set; }


        /// <summary>
        /// Location of grid between numerator and denominator
        /// </summary>
        [IgnoreDataMember]
        public Point PrintableMiddleLocation { get; internal set; }

        /// <summary>
        /// The Point is not serialized directly. It travels as a string under the contract name
        /// PrintableMiddleLocation, so this member and the ignored Point must change together;
        /// renaming either breaks stored templates.
        /// </summary>
        [DataMember(Name = "PrintableMiddleLocation")]
        private string PrintableMiddleLocationContract
        {
            get { return ContractConversionHelper.PointToString(PrintableMiddleLocation); }
            set { PrintableMiddleLocation = ContractConversionHelper.PointFromString(value); }
        }

        /// <summary>
        /// Symbol put in the middle cell
        /// </summary>
        [DataMember]
        public string MiddleText { get; internal set; }


        /// <summary>
        /// Count of columns displaying denominator
        /// </summary>
        [DataMember]
        public int RightColumnCount { get; internal set; }
        /// <summary>
        /// Horizontal alignment of the denominator within its RightColumnCount cells.
        /// </summary>
        [DataMember]
        public AlignmentType RightTextAlignment { get; internal set; }
        /// <summary>
        /// Location of grid containing denominator
        /// </summary>        
        [IgnoreDataMember]
        public Point PrintableRightLocation { get; internal set; }

        /// <summary>
        /// Same string contract as PrintableMiddleLocation, serialized under the name
        /// PrintableRightLocation.
        /// </summary>
        [DataMember(Name = "PrintableRightLocation")]
        private string PrintableRightLocationContract
        {
            get { return ContractConversionHelper.PointToString(PrintableRightLocation); }
            set { PrintableRightLocation = ContractConversionHelper.PointFromString(value); }
        }

        /// <summary>
        /// Cell size uses the same string contract and name as in ExFixedTextBox, so both classes
        /// serialize it identically.
        /// </summary>
        [IgnoreDataMember]
        public Size PrintableCellSize { get; internal set; }
        [DataMember(Name = "PrintableCellSize")]
        private string PrintableCellSizeContract
        {
            get { return ContractConversionHelper.SizeToString(PrintableCellSize); }
            set { PrintableCellSize = ContractConversionHelper.SizeFromString(value); }
        }
        /// <summary>
        /// Vertical gap, horizontal gap and border width are stored as plain doubles. Unlike the
        /// size and points, they need no string conversion.
        /// </summary>
        [DataMember]
        public double PrintableVerticalCellGap { get; internal set; }
        [DataMember]
        public double PrintableHorizontalCellGap { get; internal set; }
        [DataMember]
        public double PrintableBorderWidth { get; internal set; }
    }
}
