/*
 * Template model of a date control printed as cells, holding cell size, gaps between cells and
 * between date components, border width and the BoundTo string.
 */
using System.Runtime.Serialization;
using System.Windows;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.TemplateModel
{
    [DataContract]
    public class ExDate : ExDocEnginePrintableWpfControl, IExDate
    {
        [DataMember]
        public double PrintableDateComponentHorizontalGap { get; internal set; }


        [IgnoreDataMember]
        public Size PrintableCellSize { get; internal set; }

        /// <summary>
        /// The cell size is exchanged as invariant text through the shared conversion helper, and
        /// an empty string becomes a 0 by 0 size.
        /// </summary>
        [DataMember(Name = "PrintableCellSize")]
        private string PrintableCellSizeContract
        {
            get { return PrintableCellSize.SizeToString(); }
            set { PrintableCellSize = value.SizeFromString(); }
        }

        [DataMember]
        public double PrintableVerticalCellGap { get; internal set; }

        [DataMember]
        public double PrintableHorizontalCellGap { get; internal set; }

        [DataMember]
        public double PrintableBorderWidth { get; internal set; }

        [DataMember]
        public string BoundTo { get; internal set; }
    }
}
