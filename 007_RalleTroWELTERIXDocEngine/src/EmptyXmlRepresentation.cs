/*
 * Document representation built with an empty template handle and a document started by the
 * parameterless InitMe call.
 */
using System.Xml.XPath;

namespace RalleTro.WELTERIX.DocEngine
{
    internal class EmptyXmlRepresentation : XmlDocumentRepresentation
    {
        public EmptyXmlRepresentation(string templateHandle) : base(templateHandle)
        { }

        public EmptyXmlRepresentation() : this(string.Empty)
        {}
    }
}
