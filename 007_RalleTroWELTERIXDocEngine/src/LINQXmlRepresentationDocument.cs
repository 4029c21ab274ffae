/*
 * Stores hierarchical data in an XDocument whose root holds nested group and data elements, each
 * identified by its first attribute, which this class writes as name. GetXElements resolves
 * DataPath components from the root step by step, with ordinal matching on that attribute and
 * steps to the current node, the parent or all children. Writes go through GetOrCreateXElement,
 * which builds missing groups and a final data element. Indexed groups can be appended, cloned or
 * removed with renumbering. An InitMe overload must run before any other member, because the
 * document wrapper is null until then.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using System.Xml.XPath;

namespace RalleTro.WELTERIX.DocEngine
{
    [Serializable]
    public class LINQXmlRepresentationDocument : IXmlRepresentationDocument, ICloneable
    {
        #region XmlConstants

        private const string GroupConst = "group";
        private const string DataConst = "data";
        private const string NameConst = "name";

        #endregion

        /// <summary>
        /// Null until an InitMe overload runs; members that read XDocument throw a
        /// NullReferenceException before that.
        /// </summary>
        private SerializableXDocument _document;

        private XDocument XDocument
        {
            get { return _document.Document; }
        }

        #region IXmlRepresentationDocument Members

        private void InitMe(XDocument xDocument)
        {
            _document = new SerializableXDocument
                            {
                                Document = xDocument
                            };
        }

        public void InitMe(string xmlString)
        {
            InitMe(XDocument.Parse(xmlString));
        }

        public void InitMe()
        {
            InitMe(new XDocument(new XElement("document")));
        }

        public void InitMe(XmlDocument document)
        {
            using (XmlReader xmlReader = new XmlNodeReader(document))
            {
                InitMe(XDocument.Load(xmlReader));
            }
        }

        public void InitMe(Stream document)
        {
            InitMe(XDocument.Load(document));
        }

        public void InitMe(IXmlRepresentationDocument document)
        {
            LINQXmlRepresentationDocument doc = document as LINQXmlRepresentationDocument;
            if (doc == null)
            {
                // Other implementations are copied through their string form, which must parse as
                // XML.
                InitMe(document.ToString());
            }
            else
            {
                // Shares the other instance's wrapper instead of copying it, so later edits
                // through either object show in both.
                _document = doc._document;
            }
        }

        public XPathNavigator CreateNavigator()
        {
            return XDocument.CreateNavigator();
        }

        public IList<KeyValuePair<DataPath, string>> GetAllValues()
        {
            // Gathers every data element at any depth, keyed by the names from below the root down
            // to it. For example, data b inside group a gives the path a/b.
            return XDocument
                .Descendants(DataConst)
                .ToDictionary(GetXElementDataPath, e => e.Value).ToList();
        }

        public string GetValue(DataPath path)
        {
            XElement elm = GetXElement(path);
            if (elm == null)
            {
                return null;
            }
            // XElement.Value joins all descendant text, so for a group this returns the
            // concatenated text of its data elements.
            return elm.Value;
        }

        public IEnumerable<string> GetValues(DataPath path)
        {
            return GetXElements(path).Select(e => e.Value);
        }

        public bool TryGetValue(DataPath path, out string value)
        {
            // A present element with empty text gives "" and true; only a missing path gives
            // false.
            value = GetValue(path);
            return value != null;
        }

        public bool HasPath(DataPath path)
        {
            return GetXElement(path) != null;
        }

        public int GetChildCount(DataPath path)
        {
            XElement elm = GetXElement(path);
            if (elm == null)
            {
                return 0;
            }
            var res = elm.Elements().Count();
            // With no child elements, content counts as one child and a self-closing element as
            // none. For example, <data name="x">5</data> gives 1 and <group name="g"/> gives 0.
            return res != 0 ? res : elm.IsEmpty ? 0 : 1;
        }

        /// <summary>
        /// Removes child [childIndex] under path and shifts higher indexes down by one. For
        /// example, children [0],[1],[2] with childIndex 1 become [0],[1]. A missing child leaves
        /// the document unchanged.
        /// </summary>
        public void RemoveIndexedChild(DataPath path, int childIndex)
        {
            var groupRelativePath = new RelativeDataPath(new[] { IndexedGroupUtils.BuildIndexedName(childIndex) }, false);
            DataPath groupPath = path.Combine(groupRelativePath);
            XElement toRemove = GetXElement(groupPath);
            if (toRemove == null)
                return;

            XElement parent = toRemove.Parent;
            toRemove.Remove();

            // Renumbering runs after the removal, so if a sibling has no attribute or a
            // non-indexed name, the exception comes with the child already removed.
            foreach (XAttribute attr in parent.Elements().Select(child => child.FirstAttribute))
            {
                if (attr == null)
                {
                    throw new InvalidOperationException("Attribute 'name' not found");
                }
                string name = attr.Value;
                // The name must be at least three characters in square brackets, such as [2]. The
                // inner text goes to int.Parse, which throws if it is not an integer.
                if (name.Length < 3 || !name[0].Equals('[') || !name[name.Length-1].Equals(']'))
                {
                    throw new InvalidOperationException(string.Format("Cannot rebuild non-indexed node: {0}", name));
                }

                string numValue = name.Substring(1, name.Length - 2);
                int num = int.Parse(numValue);
                if (num > childIndex)
                {
                    attr.Value = IndexedGroupUtils.BuildIndexedName(num - 1);
                }
            }
        }

        public int AppendEmptyIndexedGroup(DataPath path)
        {
            // Missing steps of path are created as groups, never as a data element.
            XElement groupContent = GetOrCreateXElement(path, false);
            IEnumerable<XElement> children = groupContent.Elements();
            // The new index is one past the highest existing index, not the first gap. For
            // example, children [0] and [3] give 4, and no children give 0.
            int maxIndex = !children.Any() ? 0 : children.Select(e => IndexedGroupUtils.GetIndexFromName(e.FirstAttribute.Value)).Max() + 1;
            var groupElmn = new XElement(GroupConst);

            groupElmn.SetAttributeValue(NameConst, IndexedGroupUtils.BuildIndexedName(maxIndex));
            groupContent.Add(groupElmn);
            return maxIndex;
        }

        public override string ToString()
        {
            return SerializeToXml();
        }

        public object Clone()
        {
            // The XDocument copy constructor deep-copies the tree, so unlike
            // InitMe(IXmlRepresentationDocument) the clone is independent of this instance.
            var doc = new XDocument(XDocument);
            var xmlDocument = new LINQXmlRepresentationDocument();
            xmlDocument.InitMe(doc);

            return xmlDocument;
        }

        /// <summary>
        /// Appends a deep copy of child [sourceChildIndex] as a new last child and returns its
        /// index. It returns 0 when the parent or the source child is missing.
        /// </summary>
        public int CloneIndexedGroup(DataPath path, int sourceChildIndex)
        {
            XElement parentGroup = GetXElement(path);
            string groupIndexName = IndexedGroupUtils.BuildIndexedName(sourceChildIndex);
            if (parentGroup == null)
            {
                return 0;
            }
               
            XElement sourseGroup = parentGroup.Elements()
                .FirstOrDefault(e => e.FirstAttribute.Value == groupIndexName);

            if (sourseGroup == null)
            {
                return 0;
            }

            // One past the highest existing index. For example, with [0] and [1] present, cloning
            // [0] creates [2].
            int maxIndex = parentGroup.Elements().Select(e => IndexedGroupUtils.GetIndexFromName(e.FirstAttribute.Value)).Max() + 1;

            var newGroup = new XElement(sourseGroup);
            // The copy carries the source's name attribute, so this overwrites it with the new
            // index.
            newGroup.SetAttributeValue(NameConst, IndexedGroupUtils.BuildIndexedName(maxIndex));
            parentGroup.Add(newGroup);

            return maxIndex;
        }

        public void ChangeNodeName(DataPath dataPath, string name)
        {
            XElement node = GetXElement(dataPath);

            if (node == null)
            {
                return;
            }
            // Only the name attribute changes; a missing path is ignored.
            node.SetAttributeValue(NameConst, name);
        }

        public IEnumerable<string> GetChildGroupNames(DataPath groupPath)
        {
            return GetChildByNodeName(GroupConst, groupPath);
        }

        public IEnumerable<string> GetChildDataNames(DataPath groupPath)
        {
            return GetChildByNodeName(DataConst, groupPath);
        }

        public bool IsGroupEmpty(DataPath groupPath)
        {
            XElement xElement = GetXElement(groupPath);
            if (xElement == null)
            {
                return true;
            }
            // A missing group, or one with only text and no child elements, counts as empty.
            return !xElement.HasElements;
        }

        public void SetDataValue(DataPath path, string value, bool writeNull)
        {
            // A null value without writeNull deletes the element instead of storing it. With
            // writeNull, null is written as an empty string.
            if (!writeNull && value == null)
            {
                XElement elmToRemove = GetXElement(path);
                if (elmToRemove != null)
                {
                    elmToRemove.Remove();
                }
                return;
            }

            XElement xElement = GetOrCreateXElement(path, true);
            // Setting Value replaces all content with text, so any child elements of an existing
            // element are dropped.
            xElement.Value = value ?? string.Empty;
        }

        public void Remove(DataPath path)
        {
            XElement toRemove = GetXElement(path);
            if (toRemove != null)
            {
                toRemove.Remove();
            }
        }

        public string SerializeToXml()
        {
            if (XDocument != null)
            {
                // XDocument.ToString produces indented XML without the XML declaration.
                return XDocument.ToString();
            }

            return string.Empty;
        }

        #endregion //IXmlRepresentationDocument Members

        private XElement GetXElement(DataPath path)
        {
            return GetXElements(path).FirstOrDefault();
        }

        private IEnumerable<XElement> GetXElements(DataPath path)
        {
            // An empty path yields no elements; it does not yield the root.
            string[] pathComponents = path.PathComponents;
            if (pathComponents.Length == 0)
            {
                return Enumerable.Empty<XElement>();
            }

            IEnumerable<XElement> current = new[] { XDocument.Root };
            for (var i = 0; i < pathComponents.Length; i++)
            {
                // Any() runs the chain built so far; once nothing matches, the remaining steps are
                // skipped.
                if (!current.Any())
                {
                    return current;
                }

                string component = pathComponents[i];
                if (DataPath.IsStepToCurrent(component))
                {
                }
                else if (DataPath.IsStepToParent(component))
                {
                    // The chain stays lazy until Any() or the caller enumerates it, so the tree is
                    // read when the result is consumed.
                    current = current.Select(e => e.Parent);
                }
                else if (DataPath.IsStepToAllChildren(component))
                {
                    current = current.SelectMany(e => e.Elements());
                }
                else
                {
                    current =  current
                        .Select(elm => elm.Elements().FirstOrDefault(e => e.FirstAttribute.Value.Equals(component, StringComparison.Ordinal)))
                        .Where(e => e != null);
                }
            }

            return current;
        }

        /// <summary>
        /// Walks from the root like GetXElements but follows one element per step. For each named
        /// step it reuses the first matching child or appends a new one. An empty path returns
        /// null.
        /// </summary>
        private XElement GetOrCreateXElement(DataPath path, bool endsWithDataElement)
        {
            string[] pathComponents = path.PathComponents;
            if (pathComponents.Length == 0)
            {
                return null;
            }
            XElement current = XDocument.Root;
            int pathComponentsLength = pathComponents.Length;
            for (var i = 0; i < pathComponentsLength; i++)
            {
                string component = pathComponents[i];
                if (DataPath.IsStepToCurrent(component))
                {
                }
                else if (DataPath.IsStepToParent(component))
                {
                    current = current.Parent;
                }
                else
                {
                    XElement elm =
                        current.Elements().FirstOrDefault(e => e.FirstAttribute.Value.Equals(component, StringComparison.Ordinal));
                    if (elm == null)
                    {
                        // Only a newly created last step becomes a data element, and only when
                        // endsWithDataElement is set. For example, writing a/b on an empty
                        // document creates group a containing data b.
                        string childGroupName = endsWithDataElement && i == pathComponentsLength - 1 ? DataConst : GroupConst;
                        elm = new XElement(childGroupName);
                        elm.SetAttributeValue(NameConst, component);
                        current.Add(elm);
                    }
                    current = elm;
                }
            }
            return current;
        }

        private static DataPath GetXElementDataPath(XElement elem)
        {
            // Goes root-first through the ancestors, skips the root and uses each first attribute.
            // For example, data b in group a gives a/b.
            return new AbsoluteDataPath(elem.AncestorsAndSelf().Reverse().Skip(1).Select(e => e.FirstAttribute.Value).ToArray(),
                                        false);
        }

        private IEnumerable<string> GetChildByNodeName(string nodeName, DataPath groupPath)
        {
            XElement groupXElm = GetXElement(groupPath);
            // The query is lazy, so enumerating it later reflects changes made after the call. A
            // missing group gives an empty sequence.
            return groupXElm
                ?.Elements()
                 .Where(e => e.Name == nodeName)
                 .Select(e => e.FirstAttribute.Value)
                ?? Enumerable.Empty<string>();
        }
    }
}
