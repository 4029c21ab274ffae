/*
 * Adds write operations to an XML-backed document representation. Every edit goes straight to the
 * document object held by the base class, so reads through the base class see the change at once.
 * Values can be set by path, by index, by property name through template metadata, or copied in
 * bulk from another representation with Merge. Groups of indexed children can be appended, cloned
 * or removed.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.XPath;
using RalleTro.WELTERIX.DocEngine.TemplateProperties.MetaInfo;

namespace RalleTro.WELTERIX.DocEngine
{
    [Serializable]
    public class EditableXmlRepresentation : XmlDocumentRepresentation
    {
        public EditableXmlRepresentation(string templateHandle) : base(templateHandle)
        {}

        [Obsolete("Используйте конструктор, в который тело документа подается как строка или как поток")]
        public EditableXmlRepresentation(string templateHandle, XmlDocument xmlDocument) : base(templateHandle, xmlDocument)
        { }

        public EditableXmlRepresentation(string templateHandle, string documentBody) : base(templateHandle, documentBody)
        { }

        public EditableXmlRepresentation(string templateHandle, System.IO.Stream document) : base(templateHandle, document)
        { }

        public EditableXmlRepresentation(string templateHandle, XmlRepresentation document) : base(templateHandle, document)
        { }

        public EditableXmlRepresentation(string templateHandle, IXmlRepresentationDocument xmlRepresentationDocument)
            : base(templateHandle, xmlRepresentationDocument)
        { }

        public void RemoveIndexedChild(DataPath path, int childIndex)
        {
            XmlRepresentationDocument.RemoveIndexedChild(path, childIndex);
        }

        public int AppendEmptyIndexedGroup(DataPath path)
        {
            return XmlRepresentationDocument.AppendEmptyIndexedGroup(path);
        }

        public int CloneIndexedGroup(DataPath path, int sourceChildIndex)
        {
            return XmlRepresentationDocument.CloneIndexedGroup(path, sourceChildIndex);
        }

        public void ChangeNodeName(DataPath dataPath, string name)
        {
            XmlRepresentationDocument.ChangeNodeName(dataPath, name);
        }

        /// <summary>
        /// Метод возвращает все вложенные группы для группы заданной path
        /// </summary>
        /// <param name="groupPath">path к группе</param>
        public IEnumerable<string> GetChildGroupNames(DataPath groupPath)
        {
            return XmlRepresentationDocument.GetChildGroupNames(groupPath);
        }

        /// <summary>
        /// Метод возвращает все вложенные данные для группы заданной path
        /// </summary>
        /// <param name="groupPath">path к группе</param>
        public IEnumerable<string> GetChildDataNames(DataPath groupPath)
        {
            return XmlRepresentationDocument.GetChildDataNames(groupPath);
        }

        public bool IsGroupEmpty(DataPath groupPath)
        {
            return XmlRepresentationDocument.IsGroupEmpty(groupPath);
        }


        /// <summary>
        /// Shorthand that passes writeNull as false. Merge, SetIndexedDataValue and
        /// SetPropertiesDataCollection all go through this overload, so overriding the
        /// three-argument virtual version also changes how they write.
        /// </summary>
        public void SetDataValue(DataPath path, string value)
        {
            SetDataValue(path, value, false);
        }

        public virtual void SetDataValue(DataPath path, string value, bool writeNull)
        {
            XmlRepresentationDocument.SetDataValue(path, value, writeNull);
        }

        /// <summary>
        /// Copies the other representation into this one with one SetDataValue per path, in the
        /// order GetAllValues lists them. Paths that exist only here are not written, and a null
        /// argument does nothing.
        /// </summary>
        public void Merge(XmlRepresentation representation)
        {
            if (representation == null)
            {
                return;
            }

            IList<KeyValuePair<DataPath, string>> allValues = representation.GetAllValues();
            foreach (KeyValuePair<DataPath, string> kv in allValues)
            {
                SetDataValue(kv.Key, kv.Value);
            }
        }

        public void Remove(DataPath path)
        {
            XmlRepresentationDocument.Remove(path);
        }

        /// <summary>
        /// Appends the relative component [index] to the path, so index 2 adds [2], then writes it
        /// as a plain value.
        /// </summary>
        public void SetIndexedDataValue(DataPath path, int index, string value)
        {
            SetDataValue(GetIndexedPath(path, index), value);
        }

        /// <summary>
        /// Writes each dictionary entry at the path that the template metadata maps its key to, and
        /// writes nothing if either argument is null. A key with no mapping, or one mapped to an
        /// empty path, throws ArgumentException. Entries handled before that key stay written,
        /// because nothing is rolled back.
        /// </summary>
        public void SetPropertiesDataCollection(TemplatePropertiesMetaInfo properties, IDictionary<string, string> dataDictionary)
        {
            if (dataDictionary != null && properties != null)
            {
                foreach (var item in dataDictionary)
                {
                    var prop = properties.GetProperty(item.Key);
                    if (!string.IsNullOrEmpty(prop))
                    {
                        SetDataValue(DataPath.Parse(prop), item.Value);
                    }
                    else
                    {
                        throw new ArgumentException(string.Format("Параметр с именем {0} не соответствует формату ответного документа", item.Key));
                    }
                }
            }
        }
    }
}
