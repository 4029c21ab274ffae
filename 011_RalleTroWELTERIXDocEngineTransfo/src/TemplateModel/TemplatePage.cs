using System.Runtime.Serialization;
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.WpfControls;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.TemplateModel
{
    /// <summary>
    /// Class that represent a single page of the printable form model. Contains a page descriptor and child elements of a page.
    /// </summary>
    [DataContract]
    public class TemplatePage : ExFrameworkElement
    {
        /// <summary>
        /// Protected for subclasses. DataContractSerializer does not call constructors, so
        /// deserialization does not depend on this one.
        /// </summary>
        protected TemplatePage() { }

        /// <summary>
        /// The descriptor is not checked, so a null one is stored as given.
        /// </summary>
        public TemplatePage(ExPageDescriptor descriptor)
        {
            Descriptor = descriptor;
        }

        /// <summary>
        /// The private setter fixes the descriptor after construction. Only the serializer assigns
        /// it otherwise.
        /// </summary>
        [DataMember]
        public ExPageDescriptor Descriptor { get; private set; }
    }

    /// <summary>
    /// Class that represents descriptor of a page
    /// </summary>
    [DataContract]
    public class ExPageDescriptor
    {
        [DataMember]
        public string SectionName { get; set; }

        [DataMember]
        public bool SectionIsMultiple { get; set; }

        [DataMember]
        public int PageNumber { get; set; }

        [DataMember]
        public string BoundTo { get; set; }
        
        [DataMember]
        public StandardPageBorderKind StandardPageBorder { get; set; }
        
        [DataMember]
        public bool SectionIsOptional { get; set; }

        [DataMember]
        public string OptionalExportCondition { get; set; }

        [DataMember]
        public string GroupName { get; set; }

        /// <summary>
        /// Nullable, so null means this page specifies no orientation.
        /// </summary>
        [DataMember]
        public Orientation? Orientation { get; set; }

        [DataMember]
        public bool SectionIsDynamicNumeration { get; set; }
    }
}
