/*
 * Adds print layout to a control: repeat and export flags, displacement, predecessor, flexible
 * location, size and location. The Size and Point values are kept out of the contract and are
 * exchanged through private string properties that call the shared invariant converters.
 */
using System.Runtime.Serialization;
using System.Windows;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.TemplateModel
{
    [DataContract]
    public class ExDocEnginePrintableWpfControl : ExControl, IExDocEnginePrintableWpfControl
    {
        [DataMember]
        public bool Repeat { get; internal set; }

        [DataMember]
        public bool ExportToPrintableModel { get; internal set; }

        [IgnoreDataMember]
        public Size PrintableDisplacementDR { get; internal set; }

        /// <summary>
        /// It is serialized under the public property's name, so the contract shows
        /// PrintableDisplacementDR as text while code works with a Size.
        /// </summary>
        [DataMember(Name = "PrintableDisplacementDR")]
        private string PrintableDisplacementDrContract
        {
            get { return PrintableDisplacementDR.SizeToString(); }
            set { PrintableDisplacementDR = value.SizeFromString(); }
        }

        [DataMember]
        public string Predecessor { get; internal set; }

        [DataMember]
        public bool FlexibleLocation { get; internal set; }

        [IgnoreDataMember]
        public Size PrintableSize { get; internal set; }

        [DataMember(Name = "PrintableSize")]
        private string PrintableSizeContract
        {
            get { return PrintableSize.SizeToString(); }
            set { PrintableSize = value.SizeFromString(); }
        }

        [IgnoreDataMember]
        public Point PrintableLocation { get; internal set; }

        /// <summary>
        /// An empty PrintableLocation string becomes the point 0,0 rather than an error.
        /// </summary>
        [DataMember(Name = "PrintableLocation")]
        private string PrintableLocationContract
        {
            get { return PrintableLocation.PointToString(); }
            set { PrintableLocation = value.PointFromString(); }
        }
    }
}
