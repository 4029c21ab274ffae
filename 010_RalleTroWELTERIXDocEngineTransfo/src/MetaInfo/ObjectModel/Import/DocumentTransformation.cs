using System.CodeDom.Compiler;
#pragma warning disable 1591

namespace RalleTro.WELTERIX.DocEngine.Transformation.FnsXml.MetaInfo.ObjectModel.Import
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
        
        private Content contentField;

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
    public class Content {
        
        private object[] itemsField;

        /// <remarks/>
        [XmlElementAttribute("SourceNode", typeof(SourceNode))]
        [XmlElementAttribute("Source", typeof(Source))]
        [XmlElementAttribute("SourceArray", typeof(SourceArray))]
        [XmlElementAttribute("GeneratedArray", typeof(GeneratedArray))]
        [XmlElementAttribute("SetEnvironmentVariable", typeof(SetEnvironmentVariable))]
        [XmlElementAttribute("Switch", typeof(Switch))]
        public object[] Items {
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
    public class SourceNode {
        
        private SourceNodeTargetNode[] targetNodeField;
        
        private SourceNodeRestriction[] restrictionField;
        
        private string patternField;

        /// <remarks/>
        [XmlElementAttribute("TargetNode")]
        public SourceNodeTargetNode[] TargetNode {
            get {
                return this.targetNodeField;
            }
            set {
                this.targetNodeField = value;
            }
        }

        /// <remarks/>
        [XmlElementAttribute("Restriction")]
        public SourceNodeRestriction[] Restriction {
            get {
                return this.restrictionField;
            }
            set {
                this.restrictionField = value;
            }
        }

        /// <remarks/>
        [XmlAttributeAttribute()]
        public string Pattern {
            get {
                return this.patternField;
            }
            set {
                this.patternField = value;
            }
        }
    }

    /// <remarks/>
    [System.SerializableAttribute()]
    [GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlType(AnonymousType=true)]
    public class SourceNodeTargetNode {
        
        private string targetPathField;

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
    [XmlType(AnonymousType=true)]
    public class SourceNodeRestriction {
        
        private string valueField;
        
        private bool treatAsErrorField;
        
        private string failureMessageField;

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
        [DefaultValue(false)]
        public bool TreatAsError {
            get {
                return this.treatAsErrorField;
            }
            set {
                this.treatAsErrorField = value;
            }
        }

        /// <remarks/>
        [XmlAttributeAttribute()]
        public string FailureMessage {
            get {
                return this.failureMessageField;
            }
            set {
                this.failureMessageField = value;
            }
        }
    }

    /// <remarks/>
    [System.SerializableAttribute()]
    [GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    public class Source {
        
        private string valueField;
        
        private SourceNodeTargetNode[] targetNodeField;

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
        [XmlElementAttribute("TargetNode")]
        public SourceNodeTargetNode[] TargetNode {
            get {
                return this.targetNodeField;
            }
            set {
                this.targetNodeField = value;
            }
        }
    }

    /// <remarks/>
    [System.SerializableAttribute()]
    [GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    public class SourceArray {
        
        private Content contentField;
        
        private string sourcePathField;
        
        private string sourceXPathField;
        
        private string targetGroupField;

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
        public string SourcePath {
            get {
                return this.sourcePathField;
            }
            set {
                this.sourcePathField = value;
            }
        }

        /// <remarks/>
        [XmlAttributeAttribute()]
        public string SourceXPath {
            get {
                return this.sourceXPathField;
            }
            set {
                this.sourceXPathField = value;
            }
        }

        /// <remarks/>
        [XmlAttributeAttribute()]
        public string TargetGroup {
            get {
                return this.targetGroupField;
            }
            set {
                this.targetGroupField = value;
            }
        }
    }

    /// <remarks/>
    [System.SerializableAttribute()]
    [GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    public class GeneratedArray {
    }

    /// <remarks/>
    [System.SerializableAttribute()]
    [GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    public class SetEnvironmentVariable {
        
        private string valueField;
        
        private string nameField;
        
        private string sourceXPathField;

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

        /// <remarks/>
        [XmlAttributeAttribute()]
        public string SourceXPath {
            get {
                return this.sourceXPathField;
            }
            set {
                this.sourceXPathField = value;
            }
        }
    }

    /// <remarks/>
    [System.SerializableAttribute()]
    [GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    public class Switch {
        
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
}
#pragma warning restore 1591
