using System.CodeDom.Compiler;
#pragma warning disable 1591

namespace RalleTro.WELTERIX.DocEngine.Transformation.FnsTxt.MetaInfo.ObjectModel.Import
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
        
        private string encodingField;

        private Content contentField;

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
        [XmlElementAttribute("RepeatableGroup", typeof(RepeatableGroup))]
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
        
        private string ifNotFoundField;

        private SourceNodeTargetNode[] targetNodeField;

        private string patternField;

        private bool optionalField;

        private bool ignoreField;

        /// <remarks/>
        public string IfNotFound {
            get {
                return this.ifNotFoundField;
            }
            set {
                this.ifNotFoundField = value;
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

        /// <remarks/>
        [XmlAttributeAttribute()]
        [DefaultValue(false)]
        public bool Optional {
            get {
                return this.optionalField;
            }
            set {
                this.optionalField = value;
            }
        }

        /// <remarks/>
        [XmlAttributeAttribute()]
        [DefaultValue(false)]
        public bool Ignore {
            get {
                return this.ignoreField;
            }
            set {
                this.ignoreField = value;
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
        
        private string valueField;

        private string targetPathField;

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
    public class RepeatableGroup {
        
        private RepeatableGroupFirstKey firstKeyField;

        private Content contentField;

        private string targetGroupField;

        /// <remarks/>
        public RepeatableGroupFirstKey FirstKey {
            get {
                return this.firstKeyField;
            }
            set {
                this.firstKeyField = value;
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
    [XmlType(AnonymousType=true)]
    public class RepeatableGroupFirstKey {
        
        private string patternField;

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
}
#pragma warning restore 1591
