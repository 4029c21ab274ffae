using System.Xml.Serialization;

namespace RalleTro.WELTERIX.DocEngine.TemplateProperties.MetaInfo.ObjectModel
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false)]
    public partial class TemplatePropertiesDefinition
    {

        private TemplatePropertiesDefinitionProperty[] propertyField;

        [System.Xml.Serialization.XmlElementAttribute("Property")]
        public TemplatePropertiesDefinitionProperty[] Property
        {
            get
            {
                return this.propertyField;
            }
            set
            {
                this.propertyField = value;
            }
        }
    }
}
