using System.CodeDom.Compiler;
#pragma warning disable 1591

namespace RalleTro.WELTERIX.DocEngine.Transformation.FnsXml.MetaInfo.ObjectModel.Export
{
    using System.Xml.Serialization;
    using System.ComponentModel;
    using System.Diagnostics;

    /// <remarks/>
    [System.SerializableAttribute()]
    [GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlRootAttribute(Namespace="", IsNullable=false)]
    public class DocumentTransformation {
        
        private Precalculation precalculationField;
        
        private StatusTips statusTipsField;
        
        private Namespaces namespacesField;
        
        private ProcessingInstructions processingInstructionsField;
        
        private OutputCasing outputCasingField;

        
        private bool createXmlDeclarationField;
        
        private bool createXmlDeclarationFieldSpecified;
        
        private string schemaLocationField;
        
        private string fileNameField;
        
        private string encodingField;
        
        private SplitFile splitFileField;
        
        private Content contentField;

        /// <remarks/>
        public Precalculation Precalculation {
            get {
                return this.precalculationField;
            }
            set {
                this.precalculationField = value;
            }
        }

        /// <remarks/>
        public StatusTips StatusTips {
            get {
                return this.statusTipsField;
            }
            set {
                this.statusTipsField = value;
            }
        }

        /// <remarks/>
        public Namespaces Namespaces {
            get {
                return this.namespacesField;
            }
            set {
                this.namespacesField = value;
            }
        }

        /// <remarks/>
        public ProcessingInstructions ProcessingInstructions {
            get {
                return this.processingInstructionsField;
            }
            set {
                this.processingInstructionsField = value;
            }
        }

        /// <remarks/>
        public OutputCasing OutputCasing {
            get {
                return this.outputCasingField;
            }
            set {
                this.outputCasingField = value;
            }
        }

        /// <remarks/>
        public bool CreateXmlDeclaration {
            get {
                return this.createXmlDeclarationField;
            }
            set {
                this.createXmlDeclarationField = value;
            }
        }

        [XmlIgnoreAttribute()]
        public bool CreateXmlDeclarationSpecified {
            get {
                return this.createXmlDeclarationFieldSpecified;
            }
            set {
                this.createXmlDeclarationFieldSpecified = value;
            }
        }

        /// <remarks/>
        public string SchemaLocation {
            get {
                return this.schemaLocationField;
            }
            set {
                this.schemaLocationField = value;
            }
        }

        /// <remarks/>
        public string FileName {
            get {
                return this.fileNameField;
            }
            set {
                this.fileNameField = value;
            }
        }

        /// <remarks/>
        public string Encoding {
            get {
                return this.encodingField;
            }
            set {
                this.encodingField = value;
            }
        }

        /// <remarks/>
        public SplitFile SplitFile {
            get {
                return this.splitFileField;
            }
            set {
                this.splitFileField = value;
            }
        }

        /// <remarks/>
        public Content Content {
            get {
                return this.contentField;
            }
            set {
                this.contentField = value;
            }
        }
    }

    /// <remarks/>
    [System.SerializableAttribute()]
    [GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    public class Precalculation {
        
        private DefineConstant[] defineConstantField;

        /// <remarks/>
        [XmlElement("DefineConstant")]
        public DefineConstant[] DefineConstant {
            get {
                return this.defineConstantField;
            }
            set {
                this.defineConstantField = value;
            }
        }
    }

    /// <remarks/>
    [System.SerializableAttribute()]
    [GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    public class DefineConstant {
        
        private string valueField;
        
        private string nameField;

        /// <remarks/>
        public string Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }

        /// <remarks/>
        [XmlAttributeAttribute()]
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
    }

    /// <remarks/>
    [System.SerializableAttribute()]
    [GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    public class Namespaces {
        
        private Namespace[] namespaceField;

        /// <remarks/>
        [XmlElement("Namespace")]
        public Namespace[] Namespace {
            get {
                return this.namespaceField;
            }
            set {
                this.namespaceField = value;
            }
        }
    }

    /// <remarks/>
    [System.SerializableAttribute()]
    [GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    public class Namespace {
        
        private string prefixField;
        
        private string uRIField;

        /// <remarks/>
        [XmlAttributeAttribute()]
        public string Prefix {
            get {
                return this.prefixField;
            }
            set {
                this.prefixField = value;
            }
        }

        /// <remarks/>
        [XmlAttributeAttribute()]
        public string URI {
            get {
                return this.uRIField;
            }
            set {
                this.uRIField = value;
            }
        }
    }

    /// <remarks/>
    [System.SerializableAttribute()]
    [GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    public class ProcessingInstructions {
        
        private ProcessingInstruction[] processingInstructionField;

        /// <remarks/>
        [XmlElement("ProcessingInstruction")]
        public ProcessingInstruction[] ProcessingInstruction {
            get {
                return this.processingInstructionField;
            }
            set {
                this.processingInstructionField = value;
            }
        }
    }

    /// <remarks/>
    [System.SerializableAttribute()]
    [GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    public class ProcessingInstruction {
        
        private string valueField;
        
        private string nameField;

        /// <remarks/>
        public string Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }

        /// <remarks/>
        [XmlAttributeAttribute()]
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
    }

    /// <remarks/>
    [System.SerializableAttribute()]
    [GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    public class StatusTips {
        
        private string titleField;
        
        private StatusTip[] statusTipField;

        /// <remarks/>
        public string Title {
            get {
                return this.titleField;
            }
            set {
                this.titleField = value;
            }
        }

        /// <remarks/>
        [XmlElement("StatusTip")]
        public StatusTip[] StatusTip {
            get {
                return this.statusTipField;
            }
            set {
                this.statusTipField = value;
            }
        }
    }

    /// <remarks/>
    [System.SerializableAttribute()]
    [GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    public class Content {
        
        private OutputItem[] itemsField;

        /// <remarks/>
        [XmlElementAttribute("TargetNode", typeof(TargetNode))]
        [XmlElementAttribute("Switch", typeof(Switch))]
        [XmlElementAttribute("TargetArray", typeof(TargetArray))]
        public OutputItem[] Items {
            get {
                return this.itemsField;
            }
            set {
                this.itemsField = value;
            }
        }
    }

    /// <remarks/>
    [System.SerializableAttribute()]
    [GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlInclude(typeof(Switch))]
    [XmlInclude(typeof(TargetNode))]
    [XmlInclude(typeof(StatusTip))]
    [XmlInclude(typeof(TargetArray))]
    public class OutputItem {
    }

    /// <remarks/>
    [System.SerializableAttribute()]
    [GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    public class Switch : OutputItem {
        
        private SwitchMode[] modeField;
        
        private DefaultSwitchMode defaultField;

        /// <remarks/>
        [XmlElementAttribute("Mode")]
        public SwitchMode[] Mode {
            get {
                return this.modeField;
            }
            set {
                this.modeField = value;
            }
        }

        /// <remarks/>
        public DefaultSwitchMode Default {
            get {
                return this.defaultField;
            }
            set {
                this.defaultField = value;
            }
        }
    }

    /// <remarks/>
    [System.SerializableAttribute()]
    [GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlType(AnonymousType=true)]
    public class SwitchMode : Content {
        
        private string testField;

        /// <remarks/>
        [XmlAttributeAttribute()]
        public string Test {
            get {
                return this.testField;
            }
            set {
                this.testField = value;
            }
        }
    }

    /// <remarks/>
    [System.SerializableAttribute()]
    [GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    public class DefaultSwitchMode : Content {
    }

    /// <remarks/>
    [System.SerializableAttribute()]
    [GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    public class TargetArray : OutputItem {
        
        private Content contentField;
        
        private string sourceGroupField;
        
        private string targetPathField;

        /// <remarks/>
        public Content Content {
            get {
                return this.contentField;
            }
            set {
                this.contentField = value;
            }
        }

        /// <remarks/>
        [XmlAttributeAttribute()]
        public string SourceGroup {
            get {
                return this.sourceGroupField;
            }
            set {
                this.sourceGroupField = value;
            }
        }

        /// <remarks/>
        [XmlAttributeAttribute()]
        public string TargetPath {
            get {
                return this.targetPathField;
            }
            set {
                this.targetPathField = value;
            }
        }
    }

    /// <remarks/>
    [System.SerializableAttribute()]
    [GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    public class TargetNode : OutputItem {
        
        private string ifTrueField;
        
        private object itemField;
        
        private string defaultValueField;
        
        private string targetPathField;
        
        private TargetNodeKind kindField;
        
        private string multipleTargetPostfixField;
        
        private bool ignoreCaseCastingField;

        /// <remarks/>
        public string IfTrue {
            get {
                return this.ifTrueField;
            }
            set {
                this.ifTrueField = value;
            }
        }

        /// <remarks/>
        [XmlElementAttribute("SourceNode", typeof(TargetNodeSourceNode))]
        [XmlElementAttribute("Value", typeof(string))]
        public object Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }

        /// <remarks/>
        public string DefaultValue {
            get {
                return this.defaultValueField;
            }
            set {
                this.defaultValueField = value;
            }
        }

        /// <remarks/>
        [XmlAttributeAttribute()]
        public string TargetPath {
            get {
                return this.targetPathField;
            }
            set {
                this.targetPathField = value;
            }
        }

        /// <remarks/>
        [XmlAttributeAttribute()]
        [DefaultValue(TargetNodeKind.Element)]
        public TargetNodeKind Kind {
            get {
                return this.kindField;
            }
            set {
                this.kindField = value;
            }
        }

        /// <remarks/>
        [XmlAttributeAttribute()]
        public string MultipleTargetPostfix {
            get {
                return this.multipleTargetPostfixField;
            }
            set {
                this.multipleTargetPostfixField = value;
            }
        }

        /// <remarks/>
        [XmlAttributeAttribute()]
        [DefaultValue(false)]
        public bool IgnoreCaseCasting {
            get {
                return this.ignoreCaseCastingField;
            }
            set {
                this.ignoreCaseCastingField = value;
            }
        }
    }

    /// <remarks/>
    [System.SerializableAttribute()]
    [GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlType(AnonymousType=true)]
    public class TargetNodeSourceNode {
        
        private string dataRefField;

        /// <remarks/>
        [XmlAttributeAttribute()]
        public string DataRef {
            get {
                return this.dataRefField;
            }
            set {
                this.dataRefField = value;
            }
        }
    }

    /// <remarks/>
    [System.SerializableAttribute()]
    [GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    public class StatusTip : OutputItem {
        
        private string ifTrueField;
        
        private object itemField;
        
        private string defaultValueField;

        /// <remarks/>
        public string IfTrue {
            get {
                return this.ifTrueField;
            }
            set {
                this.ifTrueField = value;
            }
        }

        /// <remarks/>
        [XmlElementAttribute("SourceNode", typeof(TargetNodeSourceNode))]
        [XmlElementAttribute("Value", typeof(string))]
        public object Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }

        /// <remarks/>
        public string DefaultValue {
            get {
                return this.defaultValueField;
            }
            set {
                this.defaultValueField = value;
            }
        }
    }

    /// <remarks/>
    [System.SerializableAttribute()]
    [GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    public enum TargetNodeKind {
        
        /// <remarks/>
        Element,
        
        /// <remarks/>
        Attribute,
        
        /// <remarks/>
        RootText,
    }

    /// <remarks/>
    [System.SerializableAttribute()]
    [GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    public enum OutputCasing {
        
        /// <remarks/>
        None,
        
        /// <remarks/>
        Upper,
        
        /// <remarks/>
        Lower,
    }
}
#pragma warning restore 1591
