/*
 * Base for document representations addressed by data paths, together with factory methods that
 * pick the concrete kind. Text input is first loaded into an XmlDocument with external resolution
 * turned off and then wrapped. CreateEditable copies any representation into an editable one, and
 * Merge writes a second representation over a copy of the first. The property helpers resolve a
 * property name to a path through template metadata before they read values.
 */
using System;
using System.Xml;
using System.Xml.XPath;
using System.Collections.Generic;
using RalleTro.WELTERIX.DocEngine.TemplateProperties.MetaInfo;
using System.Linq;

namespace RalleTro.WELTERIX.DocEngine
{
    [Serializable]
    public abstract class XmlRepresentation : IXPathNavigable
    {
        private string _templateHandle;

        protected XmlRepresentation(string templateHandle)
        {
            _templateHandle = templateHandle;
        }

        public virtual string TemplateHandle 
        {
            get { return _templateHandle; }
            set { _templateHandle = value; }
        }

        public static XmlRepresentation Create(string templateHandle, XPathNavigator navigator)
        {
            return new XPathNavigatorRepresentation(templateHandle, navigator);
        }

        public static XmlRepresentation Create(string templateHandle, XmlDocument xmlDocument)
        {
            return new XmlDocumentRepresentation(templateHandle, xmlDocument);
        }

        public static EditableXmlRepresentation CreateEditable(string templateHandle, XmlDocument xmlDocument)
        {
            return new EditableXmlRepresentation(templateHandle, xmlDocument);
        }

        /// <summary>
        /// Text that is not well-formed XML makes LoadXml throw XmlException before any
        /// representation is built.
        /// </summary>
        public static XmlRepresentation Create(string templateHandle, string xml)
        {
            XmlDocument xmlDocument = new XmlDocument();
            xmlDocument.XmlResolver = null;
            xmlDocument.LoadXml(xml);
            return Create(templateHandle, xmlDocument);
        }

        public static EditableXmlRepresentation CreateEditable(string templateHandle, string xml)
        {
            XmlDocument xmlDocument = new XmlDocument();
            xmlDocument.XmlResolver = null;
            xmlDocument.LoadXml(xml);
            return CreateEditable(templateHandle, xmlDocument);
        }

        public static XmlRepresentation CreateEmpty()
        {
            return new EmptyXmlRepresentation();
        }

        public static EditableXmlRepresentation CreateEmptyEditable(string templateHandle)
        {
            return new EditableXmlRepresentation(templateHandle);
        }

        /// <summary>
        /// Document-backed sources are copied by cloning their document. Any other source is
        /// rebuilt value by value, through Merge, into an empty editable document with the same
        /// template handle.
        /// </summary>
        public static EditableXmlRepresentation CreateEditable(XmlRepresentation representation)
        {
            XmlDocumentRepresentation xmlDocumentRepresentation = representation as XmlDocumentRepresentation;

            if (xmlDocumentRepresentation != null)
            {
                return xmlDocumentRepresentation.CreateEditableCopy();
            }
            else
            {
                EditableXmlRepresentation editableRepresentation =
                    CreateEmptyEditable(representation.TemplateHandle);

                editableRepresentation.Merge(representation);

                return editableRepresentation;
            }
        }

        /// <summary>
        /// The result starts as an editable copy of first, and every value of second is then
        /// written over it; a null second leaves just the copy.
        /// </summary>
        public static XmlRepresentation Merge(XmlRepresentation first, XmlRepresentation second)
        {
            EditableXmlRepresentation result = XmlRepresentation.CreateEditable(first);
            result.Merge(second);
            return result;
        }

        public abstract override string ToString();

        public string GetIndexedValue(DataPath path, int index)
        {
            return GetValue(GetIndexedPath(path, index));
        }

        /// <summary>
        /// Appends a relative component holding the index in brackets, so index 3 adds [3]. The
        /// cast relies on Parse producing a relative path for a bracketed index.
        /// </summary>
        protected DataPath GetIndexedPath(DataPath path, int index)
        {
            return path.Combine((RelativeDataPath)DataPath.Parse(string.Format("[{0}]", index)));
        }

        public abstract XPathNavigator CreateNavigator();
        public abstract string GetValue(DataPath path);
        public abstract int GetChildCount(DataPath path);

        public abstract bool HasPath(DataPath path);

        protected internal abstract IList<KeyValuePair<DataPath, string>> GetAllValues();


        /// <summary>
        /// The base version throws NotImplementedException. GetPropertyMultipleValue depends on it,
        /// so only subclasses that override it support multiple values.
        /// </summary>
        public virtual IEnumerable<string> GetValues(DataPath path)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Получить значение свойства
        /// </summary>
        /// <param name="properties">мета-информация, задающая пути свойств в представлении</param>
        /// <param name="propertyName">имя свойства</param>
        public string GetPropertyValue(TemplatePropertiesMetaInfo properties, string propertyName)
        {
            // There are three outcomes: null when the metadata maps the name to no path or to an
            // empty one, the stored value when it is non-empty, and an empty string when the path
            // gives null or empty. Callers can therefore tell an unmapped property from a missing
            // value.
            string propertyPath = properties.GetProperty(propertyName);
            if (string.IsNullOrEmpty(propertyPath))
            {
                return null;
            }
            string value = GetValue(DataPath.Parse(propertyPath));
            if(!string.IsNullOrEmpty(value)) {
                return value;
            }
            return string.Empty;
        }

        /// <summary>
        /// Получить множество значений свойства
        /// </summary>
        /// <param name="properties">мета-информация, задающая пути свойств в представлении</param>
        /// <param name="propertyName">имя свойства</param>
        public IEnumerable<string> GetPropertyMultipleValue(TemplatePropertiesMetaInfo properties, string propertyName)
        {
            // An unmapped property gives an empty sequence rather than null.
            string propertyPath = properties.GetProperty(propertyName);
            if (string.IsNullOrEmpty(propertyPath))
            {
                return Enumerable.Empty<string>();
            }
            return GetValues(DataPath.Parse(propertyPath));
        }
    }
}
