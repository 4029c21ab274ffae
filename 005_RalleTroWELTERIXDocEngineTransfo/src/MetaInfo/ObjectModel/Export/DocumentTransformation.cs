using System.CodeDom.Compiler;
#pragma warning disable 1591

namespace RalleTro.WELTERIX.DocEngine.Transformation.FnsTxt.MetaInfo.ObjectModel.Export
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
        
        private Counters countersField;
        
        private OutputCasing outputCasingField;
        
        private bool outputCasingFieldSpecified;

        private string fileNameField;

        private string encodingField;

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
        public Counters Counters {
            get {
                return this.countersField;
            }
            set {
                this.countersField = value;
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
        
        [XmlIgnoreAttribute()]
        public bool OutputCasingSpecified {
            get {
                return this.outputCasingFieldSpecified;
            }
            set {
                this.outputCasingFieldSpecified = value;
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
    public class Counters {
        
        private Counter[] counterField;

        /// <remarks/>
        [XmlElement("Counter")]
        public Counter[] Counter {
            get {
                return this.counterField;
            }
            set {
                this.counterField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    public class Counter {
        
        private string nameField;
        
        private string regExpField;

        /// <remarks/>
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        /// <remarks/>
        public string RegExp {
            get {
                return this.regExpField;
            }
            set {
                this.regExpField = value;
            }
        }
    }

    /// <remarks/>
    [System.SerializableAttribute()]
    [GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlInclude(typeof(DefaultSwitchMode))]
    public class Content {
        
        private OutputItem[] itemsField;

        /// <remarks/>
        [XmlElementAttribute("TargetNode", typeof(TargetNode))]
        [XmlElementAttribute("Switch", typeof(Switch))]
        [XmlElementAttribute("TargetArray", typeof(TargetArray))]
        [XmlElementAttribute("Text", typeof(Text))]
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
    [XmlInclude(typeof(Text))]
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
        [System.Xml.Serialization.XmlElementAttribute("Mode")]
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
    public class Text : OutputItem {
        
        private string ifTrueField;
        
        private string valueField;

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
        public string Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    public class TargetArray : OutputItem {
        
        private Content contentField;
        
        private string sourceGroupField;

        private bool runAtLeastOnceField;

        public TargetArray()
        {
            this.runAtLeastOnceField = false;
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
        public string SourceGroup {
            get {
                return this.sourceGroupField;
            }
            set {
                this.sourceGroupField = value;
            }
        }

        [DefaultValue(false)]
        [XmlAttributeAttribute()]
        public bool RunAtLeastOnce
        {
            get
            {
                return this.runAtLeastOnceField;
            }
            set
            {
                this.runAtLeastOnceField = value;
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

        private string nodeNameField;

        private bool delayedField;

        private bool delayedFieldSpecified;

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

        public string DefaultValue
        {
            get
            {
                return this.defaultValueField;
            }
            set
            {
                this.defaultValueField = value;
            }
        }

        /// <remarks/>
        [XmlAttributeAttribute()]
        public string NodeName {
            get {
                return this.nodeNameField;
            }
            set {
                this.nodeNameField = value;
            }
        }

        [XmlAttributeAttribute()]
        public bool Delayed
        {
            get
            {
                return this.delayedField;
            }
            set
            {
                this.delayedField = value;
            }
        }

        [XmlIgnoreAttribute()]
        public bool DelayedSpecified
        {
            get
            {
                return this.delayedFieldSpecified;
            }
            set
            {
                this.delayedFieldSpecified = value;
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
