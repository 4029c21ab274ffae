namespace RalleTro.WELTERIX.DocEngine.Transformation.Excel.Recognizer {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public partial class ExcelTemplateIdentification {
        
        private ExcelTemplateIdentificationDocument[] documentField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Document", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ExcelTemplateIdentificationDocument[] Document {
            get {
                return this.documentField;
            }
            set {
                this.documentField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public partial class ExcelTemplateIdentificationDocument {
        
        private ExcelTemplateIdentificationDocumentAnchorField[] anchorFieldField;
        
        private string nameField;
        
        private string kNDField;
        
        private string versionField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("AnchorField", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ExcelTemplateIdentificationDocumentAnchorField[] AnchorField {
            get {
                return this.anchorFieldField;
            }
            set {
                this.anchorFieldField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string KND {
            get {
                return this.kNDField;
            }
            set {
                this.kNDField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Version {
            get {
                return this.versionField;
            }
            set {
                this.versionField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public partial class ExcelTemplateIdentificationDocumentAnchorField {
        
        private string valueField;
        
        private string pageField;
        
        private string anchorPathField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string AnchorPath {
            get {
                return this.anchorPathField;
            }
            set {
                this.anchorPathField = value;
            }
        }
    }
}
