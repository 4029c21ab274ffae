/*
 * Container template model that adds binding, a Multiple flag, displacement, predecessor, flexible
 * location and a condition to the WPF container model.
 */
using System.Runtime.Serialization;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.TemplateModel
{
    [DataContract]
    public class ExContainer : ExDocEngineWpfContainer, IExContainer
    {
        [DataMember]
        public string BoundTo { get; internal set; }

        [DataMember]
        public bool Multiple { get; internal set; }

        [IgnoreDataMember]
        public System.Windows.Size PrintableDisplacementDR { get; internal set; }

        /// <summary>
        /// The Size is left out of the contract, so it is sent as invariant text under its public
        /// name and parsed back on read.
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

        /// <summary>
        /// Condition is not in the contract, so after deserialization it keeps its default value.
        /// </summary>
        [IgnoreDataMember]
        public string Condition { get; internal set; }
    }
}
