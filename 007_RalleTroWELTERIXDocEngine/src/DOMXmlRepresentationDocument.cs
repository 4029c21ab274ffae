/*
 * Keeps an XML tree in a SerializableXmlDocument wrapper and lets callers read, write and
 * restructure it through DataPath addresses. The tree is made of nested "group" elements and leaf
 * "data" elements, each identified by a "name" attribute, and indexed groups are named "[n]".
 * Reads go through an XmlParser built from the root element. Writes and structural edits walk the
 * DOM directly, either with GetXmlNode (lookup only) or GetOrCreateGroupXmlNode (creates missing
 * groups along the way). One InitMe overload must run first, because almost every other member
 * dereferences Document.DocumentElement.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.XPath;

namespace RalleTro.WELTERIX.DocEngine
{
  /// <summary>
  /// Represents XML document as Document Object Model - XmlDocument instance
  /// </summary>
  [Serializable]
  [Obsolete]
  public class DOMXmlRepresentationDocument : IXmlRepresentationDocument, ICloneable
  {
    /// <summary>
    /// Readonly, so the wrapper object itself is never swapped; every InitMe overload replaces only
    /// its Document.
    /// </summary>
    private readonly SerializableXmlDocument _xmlDocument = new SerializableXmlDocument();

    private XmlDocument Document
    {
      get { return _xmlDocument.Document; }
    }

    /// <summary>
    /// The new document is assigned only after LoadXml succeeds, so malformed XML throws and leaves
    /// the previous content in place.
    /// </summary>
    public void InitMe(string xmlString)
    {
      var doc = new XmlDocument();
      doc.LoadXml(xmlString);
      _xmlDocument.Document = doc;
    }

    public void InitMe(Stream document)
    {
      var doc = new XmlDocument();
      doc.Load(document);
      _xmlDocument.Document = doc;
    }

    /// <summary>
    /// Gives an empty "document" root element with no name attribute; Remove relies on that element
    /// name to keep the root.
    /// </summary>
    public void InitMe()
    {
      var doc = new XmlDocument();
      var node = doc.CreateElement("document");
      doc.AppendChild(node);
      _xmlDocument.Document = doc;
    }

    /// <summary>
    /// Another DOM instance hands over its XmlDocument by reference, so later edits through either
    /// object show in both. Any other implementation is copied through its ToString text.
    /// </summary>
    public void InitMe(IXmlRepresentationDocument document)
    {
      var domDocument = document as DOMXmlRepresentationDocument;
      if (domDocument == null)
      {
        // Not a DOM Xml representation - so transfer the representation using the string form
        InitMe(document.ToString());
      }
      else
      {
        // Transfer the DOM Xml representation using reference
        _xmlDocument.Document = domDocument._xmlDocument.Document;
      }
    }

    public override string ToString()
    {
      return SerializeToXml();
    }

    /// <summary>
    /// Saving to memory and loading the result back gives a fully independent XmlDocument, unlike
    /// InitMe(IXmlRepresentationDocument), which shares the DOM.
    /// </summary>
    public object Clone()
    {
      // Copying the entire document = the unique symbol counters, the set of already resolved paths, the previous historicalDataPath ...)
      // Insted of this we need to copy only the xmlDocument

      // Perform the "brute force" clone as defined in MSDN:
      //http://msdn.microsoft.com/en-us/library/system.xml.xmlnode.clonenode.aspx
      using (var memoryStream = new MemoryStream())
      {
        // CloseOutput is false so that disposing the writer leaves the memory stream open for the
        // reload that follows.
        using (var xmlWriter = XmlWriter.Create(memoryStream,
                                                new XmlWriterSettings { CloseOutput = false, OmitXmlDeclaration = true }))
        {
          Document.Save(xmlWriter);
          var sharedDocument = new XmlDocument();
          // The stream is rewound after writing, so Load reads from the first byte.
          memoryStream.Position = 0;
          sharedDocument.Load(memoryStream);
          var sharedForm = new DOMXmlRepresentationDocument();
          sharedForm.InitMe(sharedDocument);
          return sharedForm;
        }
      }
    }

    /// <summary>
    /// Takes the caller's XmlDocument as is, with no copy, so the caller's later changes are seen
    /// here.
    /// </summary>
    public void InitMe(XmlDocument document)
    {
      _xmlDocument.Document = document;
    }

    /// <summary>
    /// Returns null while no document has been loaded.
    /// </summary>
    public XPathNavigator CreateNavigator()
    {
      if (Document != null)
      {
        return Document.CreateNavigator();
      }
      return null;
    }

    public IList<KeyValuePair<DataPath, string>> GetAllValues()
    {
      // A new parser is built from the root on each call, so results always reflect the current
      // DOM.
      return GetRootParser().GetAllValues();
    }

    public string GetValue(DataPath path)
    {
      return _xmlDocument != null ? GetRootParser().GetValue(path) : null;
    }

    public IEnumerable<string> GetValues(DataPath path)
    {
      throw new NotSupportedException();
    }

    public bool TryGetValue(DataPath path, out string value)
    {
      // The parser returns null for an unresolved path, and that null is what makes this return
      // false.
      value = GetRootParser().GetValue(path);
      return value != null;
    }

    public bool HasPath(DataPath path)
    {
      return _xmlDocument != null && GetRootParser().GetParser(path) != null;
    }

    /// <summary>
    /// The parser is looked up twice. -1 means the path could not be resolved.
    /// </summary>
    public int GetChildCount(DataPath path)
    {
      // -1 is returned as indicator for an error
      return _xmlDocument == null || GetRootParser().GetParser(path) == null
               ? -1
               : GetRootParser().GetParser(path).ChildCount;
    }

    /// <summary>
    /// Removes the group named "[childIndex]" and renumbers every later sibling down by one to keep
    /// indices contiguous. For example, children [0],[1],[2] with 1 removed become [0],[1].
    /// </summary>
    public void RemoveIndexedChild(DataPath path, int childIndex)
    {
      XmlNode node = GetXmlNode(path);
      if (node == null)
      {
        // An unresolved parent path is a silent no-op.
        return;
      }
      XmlNode child = node.SelectSingleNode(string.Format("group[@name='[{0}]']", childIndex));

      node.RemoveChild(child);

      // Every remaining child must have a bracketed numeric name. Otherwise this throws after the
      // removal has already taken effect.
      for (int i = 0; i < node.ChildNodes.Count; i++)
      {
        XmlAttribute nameAttribute = node.ChildNodes[i].Attributes["name"];
        if (nameAttribute == null)
        {
          throw new InvalidOperationException("Attribute 'name' not found");
        }
        string name = nameAttribute.Value;
        if (!name.StartsWith("[") || !name.EndsWith("]"))
        {
          throw new InvalidOperationException(string.Format("Cannot rebuild non-indexed node: {0}", name));
        }
        string nameBracketsTrimmed = name.Substring(1, name.Length - 2);
        int nodeIndex = int.Parse(nameBracketsTrimmed);
        if (nodeIndex > childIndex)
        {
          // continues in numbering
          nameAttribute.Value = string.Format("[{0}]", nodeIndex - 1);
        }
      }
    }

    /// <summary>
    /// Creates any missing groups on the path, then appends an empty group one past the highest
    /// existing index. For example, children [0],[3] yield [4]. Gaps are not filled.
    /// </summary>
    public int AppendEmptyIndexedGroup(DataPath path)
    {
      XmlNode node = GetOrCreateGroupXmlNode(path);

      // getting max index
      XmlNodeList children = node.ChildNodes;
      // With no children the +1 below is skipped, so the first group gets index 0.
      int maxChildIndex = 0;
      if (children.Count > 0)
      {
        foreach (XmlNode child in children)
        {
          XmlAttribute nameAttribute = child.Attributes["name"];
          if (nameAttribute == null)
          {
            throw new InvalidOperationException("Attribute 'name' not found");
          }
          string name = nameAttribute.Value;
          if (!name.StartsWith("[") || !name.EndsWith("]"))
          {
            throw new InvalidOperationException(string.Format("Cannot rebuild non-indexed node: {0}",
                                                              name));
          }
          string nameBracketsTrimmed = name.Substring(1, name.Length - 2);
          int childIndex = int.Parse(nameBracketsTrimmed);
          maxChildIndex = maxChildIndex > childIndex ? maxChildIndex : childIndex;
        }
        maxChildIndex += 1;
      }
      // adding new child element
      XmlElement newChild = Document.CreateElement("group");
      node.AppendChild(newChild);
      XmlAttribute newNameAttribute = Document.CreateAttribute("name");
      newNameAttribute.Value = string.Format("[{0}]", maxChildIndex);
      newChild.Attributes.Append(newNameAttribute);
      return maxChildIndex;
    }

    /// <summary>
    /// Uses the same next-index rule as AppendEmptyIndexedGroup. It deep-copies the source group
    /// under the new name, or appends an empty group when the source index does not exist.
    /// </summary>
    public int CloneIndexedGroup(DataPath path, int sourceChildIndex)
    {
      XmlNode node = GetOrCreateGroupXmlNode(path);

      // getting max index
      XmlNodeList children = node.ChildNodes;
      int maxChildIndex = 0;
      if (children.Count > 0)
      {
        foreach (XmlNode child in children)
        {
          XmlAttribute nameAttribute = child.Attributes["name"];
          if (nameAttribute == null)
          {
            throw new InvalidOperationException("Attribute 'name' not found");
          }
          string name = nameAttribute.Value;
          if (!name.StartsWith("[") || !name.EndsWith("]"))
          {
            throw new InvalidOperationException(string.Format("Cannot rebuild non-indexed node: {0}",
                                                              name));
          }
          string nameBracketsTrimmed = name.Substring(1, name.Length - 2);
          int childIndex = int.Parse(nameBracketsTrimmed);
          maxChildIndex = maxChildIndex > childIndex ? maxChildIndex : childIndex;
        }
        maxChildIndex += 1;
      }
      // adding new child element
      XmlNode sourceChild = GetXmlNode(path.Combine(DataPath.CreateIndexedPath(sourceChildIndex)));
      if (sourceChild != null)
      {
        // A deep clone copies the whole subtree, including all data values, before the name is
        // overwritten.
        XmlNode newChild = sourceChild.CloneNode(true);
        XmlAttribute nameAttribute = newChild.Attributes["name"];
        if (nameAttribute != null)
        {
          nameAttribute.Value = string.Format("[{0}]", maxChildIndex);
        }
        else
        {
          nameAttribute = Document.CreateAttribute("name");
          nameAttribute.Value = string.Format("[{0}]", maxChildIndex);
          newChild.Attributes.Append(nameAttribute);
        }
        node.AppendChild(newChild);
        return maxChildIndex;
      }

      XmlElement newChild2 = Document.CreateElement("group");
      node.AppendChild(newChild2);
      XmlAttribute newNameAttribute2 = Document.CreateAttribute("name");
      newNameAttribute2.Value = string.Format("[{0}]", maxChildIndex);
      newChild2.Attributes.Append(newNameAttribute2);
      return maxChildIndex;
    }

    /// <summary>
    /// An unresolved path is ignored. A node without a name attribute, such as the root made by
    /// InitMe(), makes this throw.
    /// </summary>
    public void ChangeNodeName(DataPath dataPath, string name)
    {
      XmlNode node = GetXmlNode(dataPath);
      if (node != null)
      {
        if (node.Attributes["name"] == null)
        {
          throw new InvalidOperationException("Attribute 'name' not found");
        }
        node.Attributes["name"].Value = name;
      }
    }

    public IEnumerable<string> GetChildGroupNames(DataPath groupPath)
    {
      return GetChildNodeNames(groupPath, "group");
    }

    public IEnumerable<string> GetChildDataNames(DataPath groupPath)
    {
      return GetChildNodeNames(groupPath, "data");
    }

    public bool IsGroupEmpty(DataPath groupPath)
    {
      // The lookup creates missing groups, so asking about an absent path adds that empty group
      // and returns true.
      XmlNode node = GetOrCreateGroupXmlNode(groupPath);
      return node.ChildNodes.Count == 0;
    }

    /// <summary>
    /// Every path component except the last is treated as a group, and the last one as a data
    /// element. With writeNull false and a null value this acts as a delete: it creates nothing,
    /// stops as soon as a node is missing, and otherwise removes the existing data element.
    /// </summary>
    public void SetDataValue(DataPath path, string value, bool writeNull)
    {
      string[] pathComponents = path.PathComponents;
      XmlDocument doc = Document;
      XmlNode parent = Document.DocumentElement;
      for (int i = 0; i < pathComponents.Length; i++)
      {
        string name = pathComponents[i];
        if (i == pathComponents.Length - 1)
        {
          // finds the last data element (or creates new one)
          XmlNode last = parent.SelectSingleNode(string.Format("data[@name='{0}']", name));
          if (last == null)
          {
            if (!writeNull && value == null)
            {
              return;
            }
            last = doc.CreateElement("data");
            XmlAttribute nameAttribute = doc.CreateAttribute("name");
            nameAttribute.Value = name;
            last.Attributes.Append(nameAttribute);
            parent.AppendChild(last);
          }
          parent = last;
        }
        else
        {
          // finds the group element (or creates new one)
          XmlNode temp = parent.SelectSingleNode(string.Format("group[@name='{0}']", name));
          if (temp == null)
          {
            if (!writeNull && value == null)
            {
              return;
            }
            temp = doc.CreateElement("group");
            XmlAttribute nameAttribute = doc.CreateAttribute("name");
            nameAttribute.Value = name;
            temp.Attributes.Append(nameAttribute);
            parent.AppendChild(temp);
          }
          parent = temp;
        }
      }

      if (!writeNull && value == null)
      {
        parent.ParentNode.RemoveChild(parent);
      }
      else
      {
        // Setting InnerText replaces all content of the data element. When writeNull is true, a
        // null value is stored as empty text.
        parent.InnerText = value ?? string.Empty;
      }
    }

    /// <summary>
    /// An unresolved path is ignored. The root element's parent is the XmlDocument, so without the
    /// "document" check below the root itself would be detached.
    /// </summary>
    public void Remove(DataPath path)
    {
      XmlNode node = GetXmlNode(path);
      if (node == null || node.ParentNode == null)
      {
        return;
      }
      if (node.Name.Equals("document"))
      {
        // RemoveAll clears both the children and the attributes but keeps the element in the tree.
        node.RemoveAll();
        return;
      }
      node.ParentNode.RemoveChild(node);
    }

    public string SerializeToXml()
    {
      // Returns an empty string when no document is loaded.
      return Document != null ? Document.OuterXml : string.Empty;
    }

    /// <summary>
    /// Collects the name attributes of direct children with the given element name, in document
    /// order. Resolving the path creates any missing groups.
    /// </summary>
    private IEnumerable<string> GetChildNodeNames(DataPath nodePath, string nodeType)
    {
      XmlNode node = GetOrCreateGroupXmlNode(nodePath);
      if (node == null)
      {
        // Null is reached only when a parent step climbs above a node that has no parent.
        return null;
      }
      var children = new List<string>();
      foreach (XmlNode child in node.ChildNodes)
      {
        if (child.Name != nodeType)
        {
          continue;
        }
        XmlAttribute nameAttribute = child.Attributes["name"];
        string name = nameAttribute != null ? nameAttribute.Value : null;
        if (name == null)
        {
          throw new InvalidOperationException("Attribute 'name' not found");
        }
        children.Add(name);
      }
      return children;
    }

    private XmlParser GetRootParser()
    {
      return XmlParser.GetParser(Document.DocumentElement);
    }

    /// <summary>
    /// Walks from the root. Current-step components are skipped, and parent-step components move up
    /// one level, returning null if there is no parent. Other names match only "group" children,
    /// and missing ones are created and appended. For example, components "a","b" on an empty root
    /// create group a containing group b.
    /// </summary>
    private XmlNode GetOrCreateGroupXmlNode(DataPath path)
    {
      XmlNode resultNode = Document.DocumentElement;
      string[] pathComponents = path.PathComponents;
      foreach (string pathComponent in pathComponents.Where(pathComponent => !DataPath.IsStepToCurrent(pathComponent)))
      {
        if (DataPath.IsStepToParent(pathComponent))
        {
          XmlNode parent = resultNode.ParentNode;
          if (parent == null)
          {
            return null;
          }
          resultNode = parent;
        }
        else
        {
          XmlNode child = resultNode.SelectSingleNode(string.Format("group[@name='{0}']",
                                                                    pathComponent));
          if (child == null)
          {
            child = Document.CreateElement("group");
            XmlAttribute nameAttribute = Document.CreateAttribute("name");
            child.Attributes.Append(nameAttribute);
            // IMPORTANT!!! Setting needs to be done after appending the attribute to the list
            nameAttribute.Value = pathComponent;
            resultNode.AppendChild(child);
          }
          resultNode = child;
        }
      }
      return resultNode;
    }

    /// <summary>
    /// Walks like GetOrCreateGroupXmlNode but never creates nodes. Each name tries a "group" first
    /// and then a "data" element, so a group wins when both share a name, and the first miss
    /// returns null.
    /// </summary>
    private XmlNode GetXmlNode(DataPath path)
    {
      XmlNode resultNode = Document.DocumentElement;
      string[] pathComponents = path.PathComponents;

      foreach (string pathComponent in pathComponents.Where(pathComponent => !DataPath.IsStepToCurrent(pathComponent)))
      {
        if (DataPath.IsStepToParent(pathComponent))
        {
          XmlNode parent = resultNode.ParentNode;
          if (parent == null)
          {
            return null;
          }
          resultNode = parent;
        }
        else
        {
          XmlNode node = resultNode.SelectSingleNode(string.Format("group[@name='{0}']",
                                                                   pathComponent));
          if (node == null)
          {
            node = resultNode.SelectSingleNode(string.Format("data[@name='{0}']", pathComponent));
            if (node == null)
            {
              return null;
            }
          }
          resultNode = node;
        }
      }
      return resultNode;
    }
  }
}
