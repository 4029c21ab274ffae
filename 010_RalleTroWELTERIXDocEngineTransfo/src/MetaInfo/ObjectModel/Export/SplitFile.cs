namespace RalleTro.WELTERIX.DocEngine.Transformation.FnsXml.MetaInfo.ObjectModel.Export {
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class SplitFile {
        
        private string partsXPathField;
        
        private string fileNameXPathField;
        
        /// <remarks/>
        public string PartsXPath {
            get {
                return this.partsXPathField;
            }
            set {
                this.partsXPathField = value;
            }
        }
        
        /// <remarks/>
        public string FileNameXPath {
            get {
                return this.fileNameXPathField;
            }
            set {
                this.fileNameXPathField = value;
            }
        }
    }
}
