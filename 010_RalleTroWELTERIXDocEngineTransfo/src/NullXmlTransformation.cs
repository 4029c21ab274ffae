using System.Xml;
using System.Xml.XPath;
using System.Xml.Xsl;

namespace RalleTro.WELTERIX.DocEngine.Transformation.FnsXml {
    public class NullXmlTransformation : ITransformation {
      public NullXmlTransformation() {
      }

      public void Transform(IXPathNavigable input, XsltArgumentList transformationParameters, XmlWriter outputWriter) {
      }
    }
}
