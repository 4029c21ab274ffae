using System.Collections.Generic;

namespace RalleTro.WELTERIX.DocEngine.Transformation.FnsXml.Model {
    public class ExportNamespace {

        public ExportNamespace() {
            RootNodes = new List<string>();
        }

        public string Prefix {get; set;}

        public string URI {get; set;}

        public IList<string> RootNodes {get; set;}
    }
}
