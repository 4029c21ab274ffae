/*
 * Container counterpart of the printable control. It holds orientation, export and repeat flags,
 * plus a printable size and location; the last two are exchanged as invariant strings through
 * private contract properties.
 */
using System.Runtime.Serialization;
using System.Windows;
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.WpfControls;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.TemplateModel
{
    [DataContract]
    public class ExDocEngineWpfContainer : ExCanvas, IExDocEngineWpfContainer
    {
        [DataMember]
        public Orientation Orientation { get; internal set; }

        [DataMember]
        public bool ExportToPrintableModel { get; internal set; }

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

        [DataMember(Name = "PrintableLocation")]
        private string PrintableLocationContract
        {
            get { return PrintableLocation.PointToString(); }
            set { PrintableLocation = value.PointFromString(); }
        }

        [DataMember]
        public bool Repeat { get; internal set; }

        /// <summary>
        /// Condition is left out of the contract, so a deserialized container has it null until
        /// code assigns it.
        /// </summary>
        [IgnoreDataMember]
        public string Condition { get; internal set; }
    }
}
