using System.Xml;
using System.Xml.XPath;
using System.Xml.Xsl;

namespace RalleTro.WELTERIX.DocEngine.Transformation.FnsXml {
    /// <summary>
    /// Преобразование XML-документа с параметрами в выходной поток.
    /// </summary>
    public interface ITransformation {
      void Transform(IXPathNavigable input, XsltArgumentList transformationParameters, XmlWriter outputWriter);
    }
}
