/*
 * Read-only document representation that hands every query to a document object. Each instance
 * gets its object from the static BuildXmlRepresentationDocumentMethod delegate, which builds a
 * LINQ-based document by default. Each public constructor fills that object from a different
 * source. CreateEditableCopy gives a clone of the object to a new editable representation with the
 * same template handle.
 */
using System;
using System.Xml;
using System.Xml.XPath;
using System.Collections.Generic;
using System.IO;

namespace RalleTro.WELTERIX.DocEngine
{
    [Serializable]
    public class XmlDocumentRepresentation : XmlRepresentation
    {
        /// <summary>
        /// The field initializer runs before any constructor body, so replacing the delegate only
        /// affects instances created afterwards. The protected constructor that takes a document
        /// overwrites this field, so the builder is still called in that case but its result is
        /// dropped.
        /// </summary>
        private readonly IXmlRepresentationDocument _xmlRepresentationDocument = BuildXmlRepresentationDocumentMethod();

        public delegate IXmlRepresentationDocument BuildXmlRepresentationDocument();
        /// <summary>
        /// Public and mutable static: setting it changes the document type used by every later
        /// instance.
        /// </summary>
        public static BuildXmlRepresentationDocument BuildXmlRepresentationDocumentMethod = BuildLINQXmlRepresentationDocument;


        public static IXmlRepresentationDocument BuildLINQXmlRepresentationDocument()
        {
            return new LINQXmlRepresentationDocument();
        }

        protected IXmlRepresentationDocument XmlRepresentationDocument
        {
            get { return _xmlRepresentationDocument; }
        }


        [System.Obsolete("Используйте конструктор, в который тело документа подается как строка или как поток")]
        public XmlDocumentRepresentation(string templateHandle, XmlDocument xmlDocument) : base(templateHandle)
        {
            XmlRepresentationDocument.InitMe(xmlDocument);
        }

        public XmlDocumentRepresentation(string templateHandle, string documentBody) : base(templateHandle)
        {
            XmlRepresentationDocument.InitMe(documentBody);
        }

        /// <summary>
        /// If the source is another document-backed representation, the new document is initialized
        /// from that source's document object; for any other kind, from the text returned by its
        /// ToString.
        /// </summary>
        public XmlDocumentRepresentation(string templateHandle, XmlRepresentation document)
            : base(templateHandle)
        {
            XmlDocumentRepresentation documentRepresentation =
                document as XmlDocumentRepresentation;

            if (documentRepresentation == null)
            {
                XmlRepresentationDocument.InitMe(document.ToString());
            }
            else
            {
                XmlRepresentationDocument.InitMe(documentRepresentation.XmlRepresentationDocument);
            }
        }

        public XmlDocumentRepresentation(string templateHandle, Stream document) : base(templateHandle)
        {
            XmlRepresentationDocument.InitMe(document);
        }

        protected XmlDocumentRepresentation(string templateHandle) : base(templateHandle)
        {
            XmlRepresentationDocument.InitMe();
        }

        protected XmlDocumentRepresentation(string templateHandle, IXmlRepresentationDocument xmlRepresentationDocument) : base(templateHandle) 
        {
            _xmlRepresentationDocument = xmlRepresentationDocument;
        }

        public EditableXmlRepresentation CreateEditableCopy()
        {
            return new EditableXmlRepresentation(TemplateHandle, (IXmlRepresentationDocument)_xmlRepresentationDocument.Clone());
        }

        public override string ToString()
        {
            return XmlRepresentationDocument.ToString();
        }


        public override XPathNavigator CreateNavigator()
        {
            return XmlRepresentationDocument.CreateNavigator();
        }


        public override string GetValue(DataPath path)
        {
            return XmlRepresentationDocument.GetValue(path);
        }


        public override IEnumerable<string> GetValues(DataPath path)
        {
            return XmlRepresentationDocument.GetValues(path);
        }


        public override bool HasPath(DataPath path)
        {
            return XmlRepresentationDocument.HasPath(path);
        }


        protected internal override IList<KeyValuePair<DataPath, string>> GetAllValues()
        {
            return XmlRepresentationDocument.GetAllValues();
        }

        public override int GetChildCount(DataPath path)
        {
            return XmlRepresentationDocument.GetChildCount(path);
        }
    }
}
