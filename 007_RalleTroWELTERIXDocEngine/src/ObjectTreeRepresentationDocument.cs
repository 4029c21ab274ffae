/*
 * Holds a keyed tree of values loaded from XML or JSON text and lets callers read, test, count and
 * write its nodes by DataPath. The string overload of InitMe feeds the stream overload, which
 * picks JSON or XML from the first character. Both readers keep a cursor container that moves down
 * on a group, object or array start and back to its parent on the matching end. Groups hold named
 * children, trunks hold index-addressed branches, and data nodes hold a string; each container
 * links its children in a circular ring whose content field points at the last child. Lookups and
 * writes walk path components from the root, and ToString writes the tree back as
 * brace-and-bracket text.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;

using Newtonsoft.Json;

namespace RalleTro.WELTERIX.DocEngine
{
    public partial class ObjectTreeRepresentationDocument : IXmlRepresentationDocument, ICloneable
    {
        /// <summary>
        /// Wraps the result of _document.CloneNode() in a new instance; the cast throws
        /// InvalidCastException if that result is not an ObjectTreeDocument.
        /// </summary>
        public object Clone()
        {
            return new ObjectTreeRepresentationDocument
            {
                _document = (ObjectTreeDocument)_document.CloneNode()
            };
        }

        /// <summary>
        /// Re-encodes the string as UTF-8 bytes in a memory stream so that the stream overload does
        /// the format detection and parsing; the capacity is only a starting size.
        /// </summary>
        public void InitMe(string xmlString)
        {
            using (StringReader sr = new StringReader(xmlString))
            {
                MemoryStream ms = new MemoryStream(xmlString.Length);
                // StreamWriter writes a UTF-8 byte order mark for Encoding.UTF8, and the
                // StreamReader in the stream overload detects and skips it, so the peeked
                // character is the string's own first character.
                StreamWriter sw = new StreamWriter(ms, Encoding.UTF8);

                char[] buffer = new Char[1024];
                int pos;

                // ReadBlock returns 0 only at the end of the string, which ends the copy loop.
                while ((pos = sr.ReadBlock(buffer, 0, 1024)) > 0)
                {
                    sw.Write(buffer, 0, pos);
                }
                sw.Flush();
                // Writing leaves Position at the end; without the rewind the stream overload would
                // see an empty stream and leave the document empty.
                ms.Position = 0;

                InitMe(ms);
            }
        }

        /// <summary>
        /// Resets to an empty root, so loading replaces earlier content rather than merging into
        /// it.
        /// </summary>
        public void InitMe()
        {
            _document = new ObjectTreeDocument();
        }

        public void InitMe(XmlDocument document)
        {
            InitMe();
            // ReadSubtree from the navigator at the document root hands the whole document to the
            // shared XML walker.
            using (XmlReader reader = document.CreateNavigator().ReadSubtree())
            {
                ReadFromXmlReader(reader);
            }
        }

        public void InitMe(Stream stream)
        {
            InitMe();

            // Disposing the StreamReader also closes the caller's stream.
            using (StreamReader sr = new StreamReader(stream))
            {
                int peek = sr.Peek();

                // A Peek of -1 means no character is available: at end of stream the document
                // stays empty, otherwise NotSupportedException is thrown.
                if (peek == -1)
                {
                    if (!sr.EndOfStream)
                    {
                        throw new NotSupportedException("Stream must be seekable");
                    }

                    return; // empty stream
                }

                char ch = (char)peek;

                // Only a '{' as the very first character selects JSON; anything else, including
                // leading whitespace or a top-level '[', goes to the XML reader.
                if (ch == '{') ReadAsJson(sr); else ReadAsXml(sr);
            }
        }

        public void InitMe(IXmlRepresentationDocument document)
        {
            // Another instance of this class hands over its root by reference, so both wrappers
            // then share one tree; any other implementation is re-parsed from its ToString text.
            var otrd = document as ObjectTreeRepresentationDocument;
            if (otrd == null)
            {
                InitMe(document.ToString());
            }
            else
            {
                _document = otrd._document;
            }
        }

        private void ReadAsXml(StreamReader sr)
        {
            // CloseInput false keeps the StreamReader open when the XmlReader is disposed; the
            // using in InitMe(Stream) closes it.
            using (XmlReader xr = XmlReader.Create(sr, new XmlReaderSettings { CloseInput = false }))
            {
                ReadFromXmlReader(xr);
            }
        }

        /// <summary>
        /// A group element opens a child container and its end element returns to the parent, a
        /// data element adds a value node, and text fills the latest data node. Elements with other
        /// names are skipped, but their children still land in the current container. Only the
        /// first attribute is read, whatever its name.
        /// </summary>
        private void ReadFromXmlReader(XmlReader xr)
        {
            ObjectTreeContainer otContainer = _document;
            ObjectTreeData otData = null;

            while (xr.Read())
            {
                String name = xr.Name;

                switch (xr.NodeType)
                {
                    case XmlNodeType.Element:
                        string attrVal = (xr.AttributeCount > 0) ? xr.GetAttribute(0) : null;
                        if (name == "group")
                        {
                            int index;
                            // An index-like attribute means the enclosing group is an array: a
                            // group "items" holding groups at indexes 0 and 1 becomes a trunk
                            // "items" with two branches.
                            if (DataPath.TryToExtractIndex(attrVal, out index))
                            {
                                var trunk = otContainer as ObjectTreeTrunk;
                                // The first indexed child converts the current container: it is
                                // detached with any children it already had and replaced by an
                                // empty trunk of the same name on the same parent. Later indexed
                                // siblings find the trunk current again after the previous
                                // branch's end element. At the root, Remove throws
                                // InvalidOperationException.
                                if (trunk == null) // convert existing branch
                                {
                                    ObjectTreeContainer parent = otContainer.parent ?? _document;
                                    string branchName = otContainer.name;
                                    otContainer.Remove();
                                    trunk = new ObjectTreeTrunk(branchName);
                                    parent.Add(trunk);
                                }
                                ObjectTreeBranch branch = new ObjectTreeBranch();
                                otContainer = branch;
                                // The indexer pads the trunk's list with nulls up to index and
                                // replaces any branch already in that slot.
                                trunk[index] = branch;
                            }
                            else
                            {
                                ObjectTreeGroup otGroup = new ObjectTreeGroup(attrVal);
                                otContainer.Add(otGroup);
                                otContainer = otGroup;
                            }
                        }
                        else if (name == "data")
                        {
                            // otData is not cleared at the data end element, so later Text nodes
                            // overwrite this value until another data element appears.
                            otData = new ObjectTreeData(attrVal);
                            otContainer.Add(otData);
                        }

                        break;

                    case XmlNodeType.Text:
                        // Only Text nodes set values; CDATA and whitespace node types match no
                        // case.
                        if (otData != null)
                        {
                            otData.Value = xr.Value;
                        }
                        break;

                    case XmlNodeType.EndElement:
                        if (name == "group")
                        {
                            otContainer = otContainer.parent ?? _document;
                        }

                        break;
                }
            }
        }

        /// <summary>
        /// cacheName holds the last property name and names the next object, array or value
        /// created. The root object creates no node because no name precedes it, so its members go
        /// straight onto the document. Example: {"a":{"b":"x"},"c":[{"d":1}]} gives group a with
        /// data b="x", and trunk c with one branch holding data d="1".
        /// </summary>
        private void ReadAsJson(StreamReader sr)
        {
            using (JsonTextReader jr = new JsonTextReader(sr))
            {
                ObjectTreeContainer otContainer = _document;
                string cacheName = null;

                while (jr.Read())
                {
                    switch (jr.TokenType)
                    {
                        case JsonToken.StartObject:

                            // Add on a trunk also appends the branch to its index list through
                            // AfterAddNode.
                            if (otContainer is ObjectTreeTrunk) // array item
                            {
                                ObjectTreeBranch branch = new ObjectTreeBranch();
                                otContainer.Add(branch);
                                otContainer = branch;
                            }
                            else if (cacheName != null) // Start Object with Key that is not "root"
                            {
                                ObjectTreeGroup otGroup = new ObjectTreeGroup(cacheName);
                                otContainer.Add(otGroup);
                                otContainer = otGroup;
                            }
                            break;

                        case JsonToken.StartArray:
                            // A trunk accepts only branches, so a primitive value or nested array
                            // inside an array makes ValidateAdd throw ArgumentException.
                            ObjectTreeTrunk trunk = new ObjectTreeTrunk(cacheName);
                            otContainer.Add(trunk);
                            otContainer = trunk;
                            break;

                        case JsonToken.PropertyName:
                            cacheName = (string)jr.Value;
                            break;
                        case JsonToken.Integer:
                        case JsonToken.Float:
                        case JsonToken.String:
                        case JsonToken.Boolean:
                        case JsonToken.Date:
                            // Floats and dates are turned into text by ToString on the boxed
                            // value, which uses the current culture.
                            otContainer.Add(new ObjectTreeData(cacheName) { Value = jr.Value.ToString() }); // Key-Value Pair
                            break;

                        case JsonToken.Null:
                            // Value stays null, which ToString writes back as null.
                            otContainer.Add(new ObjectTreeData(cacheName)); // Value == null
                            break;

                        case JsonToken.EndObject:
                        case JsonToken.EndArray:
                            // The root object's end leaves the cursor at _document.
                            ObjectTreeContainer parentContainer = otContainer.parent;
                            otContainer = parentContainer ?? _document;
                            break;
                    }
                }
            }
        }

        public IList<KeyValuePair<DataPath, string>> GetAllValues()
        {
            // Data nodes come in pre-order over the child rings.
            IEnumerable<ObjectTreeData> descendantDatas = _document.Descendants<ObjectTreeData>();
            // ToDictionary throws ArgumentException if two paths compare equal under DataPath's
            // equality.
            IDictionary<DataPath, string> allValues = descendantDatas.ToDictionary(GetOTNodetDataPath, e => e.Value);

            return allValues.ToList();
        }

        private DataPath GetOTNodetDataPath(ObjectTreeData arg)
        {
            // The ancestor chain is collected bottom-up, reversed, and the document dropped.
            // Example: data d in branch [0] of trunk c gives d,[0],c,document, turned into
            // c,[0],d; a branch contributes its computed "[i]" name.
            return new AbsoluteDataPath(arg.AncestorsAndSelf<ObjectTreeNode>().Reverse().Skip(1).Select(e => e.Name).ToArray(), false);
        }

        public string GetValue(DataPath path)
        {
            // Obtains the string value of the data node in the specified location.
            // If the DataPath points to a group, its string values are concatenated,
            // otherwise NULL value is returned. 

            ObjectTreeNode node = GetNode(path);

            // A trunk, a branch, or the document (reached by a path of only current-steps) falls
            // through to null. Group text follows pre-order over the rings, and null values add
            // nothing.
            var data = node as ObjectTreeData;
            if (data != null)
            {
                return data.Value;
            }

            var group = node as ObjectTreeGroup;
            if (group != null)
            {
                return string.Concat(group.Descendants<ObjectTreeData>().Select(e => e.Value));
            }

            return null;
        }

        /// <summary>
        /// Returns null as soon as a step cannot be followed, so callers read null as a missing
        /// path. Current-steps are skipped and a parent-step above the root throws
        /// InvalidOperationException.
        /// </summary>
        private ObjectTreeNode GetNode(DataPath path)
        {
            string[] split = path.PathComponents;

            if (split.Length == 0)
            {
                return null;
            }

            ObjectTreeContainer container = _document;

            int i;

            foreach (string component in split)
            {
                if (DataPath.IsStepToCurrent(component))
                    continue;

                if (DataPath.IsStepToParent(component))
                {
                    if (container.parent == null) throw new InvalidOperationException();
                    container = container.parent;
                    continue;
                }

                if (DataPath.TryToExtractIndex(component, out i))
                {
                    // Index steps work only on a trunk; an index past the end or a null gap left
                    // by padding gives null.
                    var trunk = container as ObjectTreeTrunk;
                    if (trunk == null)
                    {
                        return null;
                    }
                    if (i < 0 || i >= trunk.Count)
                    {
                        return null;
                    }
                    container = trunk[i] as ObjectTreeContainer;
                    if (container == null)
                    {
                        return null;
                    }
                }
                else
                {
                    // Takes the first child whose name matches ordinally; a data node has no child
                    // nodes, so stepping past one gives null.
                    container = container.Nodes().FirstOrDefault(e => e.Name.Equals(component, StringComparison.Ordinal)) as ObjectTreeContainer;
                    if (container == null)
                    {
                        return null;
                    }
                }
            }

            return container;
        }

        public bool HasPath(DataPath path)
        {
            ObjectTreeNode node = GetNode(path);
            // Any resolved node counts, including the root reached by a path of only
            // current-steps.
            return node != null;
        }

        public int GetChildCount(DataPath path)
        {
            var container = GetNode(path) as ObjectTreeContainer;
            if (container == null)
            {
                return 0;
            }

            // Counts the child ring, so null gaps in a trunk's list are not counted.
            int result = container.Nodes().Count();
            if (result > 0)
            {
                return result;
            }

            // A data node has no child nodes yet reports 1, whether or not its Value is null; an
            // empty group, trunk or branch reports 0.
            return (container is ObjectTreeData) ? 1 : 0;
        }

        public IEnumerable<string> GetChildGroupNames(DataPath groupPath)
        {
            var container = GetNode(groupPath) as ObjectTreeContainer;
            if (container != null)
            {
                // Trunks and branches count as groups here. The query is lazy and reflects the
                // tree as it is when enumerated.
                return container.Nodes().Where(n => !(n is ObjectTreeData)).Select(n => n.Name);
            }

            return new string[0];
        }

        public IEnumerable<string> GetChildDataNames(DataPath groupPath)
        {
            var container = GetNode(groupPath) as ObjectTreeContainer;
            if (container != null)
            {
                return container.Nodes().Where(n => n is ObjectTreeData).Select(n => n.Name);
            }

            return new string[0];
        }

        public bool IsGroupEmpty(DataPath groupPath)
        {
            var container = GetNode(groupPath) as ObjectTreeContainer;
            if (container == null)
            {
                return true;
            }

            // content is null only for a container without children or a data node whose Value is
            // null; a data node holding any string, even empty, is not empty.
            return container.content == null;
        }

        public void SetDataValue(DataPath path, string value, bool writeNull)
        {
            // A null value with writeNull false deletes whatever the path resolves to, group or
            // data; a missing path is a no-op.
            if (!writeNull && value == null)
            {
                ObjectTreeNode n = GetNode(path);
                if (n != null)
                {
                    n.Remove();
                }
                return;
            }

            // The cast throws InvalidCastException when the last component names an existing
            // group, trunk or branch.
            var node = (ObjectTreeData)GetOrCreateNode(_document, path, true);
            node.Value = value ?? string.Empty;
        }

        /// <summary>
        /// A missing named step becomes a group, or a data node when it is the last step and
        /// endsWithData is set; a missing index step becomes a branch. Example on an empty tree
        /// with components items, an index step for 2, and x: group items is created, converted to
        /// trunk items, its list padded to null, null, branch, and data x added under that branch.
        /// </summary>
        private ObjectTreeNode GetOrCreateNode(ObjectTreeContainer container, DataPath path, bool endsWithData)
        {
            string[] split = path.PathComponents;

            if (split.Length == 0)
            {
                return null;
            }

            ObjectTreeNode node = container;

            for (int position = 0; position < split.Length; position++)
            {
                string component = split[position];

                if (DataPath.IsStepToCurrent(component))
                    continue;

                if (DataPath.IsStepToParent(component))
                {
                    if (container.parent == null) throw new InvalidOperationException();
                    container = container.parent;
                    continue;
                }

                int i;
                if (DataPath.TryToExtractIndex(component, out i))
                {
                    var trunk = container as ObjectTreeTrunk;
                    // As in the XML reader, a non-trunk container is detached with its children
                    // and replaced by an empty trunk of the same name; at the root Remove throws
                    // InvalidOperationException.
                    if (trunk == null) // convert existing branch
                    {
                        if (container == null) throw new InvalidOperationException();
                        ObjectTreeContainer parent = container.parent;
                        string name = container.name;
                        container.Remove();
                        trunk = new ObjectTreeTrunk(name);
                        parent.Add(trunk);
                        container = trunk;
                    }
                    node = trunk[i];
                    if (node == null)
                    {
                        // An index cannot name a data leaf, so a missing last index step with
                        // endsWithData throws instead of creating a branch.
                        if (endsWithData && (position == split.Length - 1))
                        {
                            throw new InvalidOperationException();
                        }

                        node = new ObjectTreeBranch();
                        trunk[i] = node;
                    }
                }
                else
                {
                    node = container.Nodes().FirstOrDefault(e => e.Name.Equals(component, StringComparison.Ordinal));
                    if (node == null)
                    {
                        if (endsWithData && (position == split.Length - 1))
                        {
                            node = new ObjectTreeData(component);
                        }
                        else
                        {
                            node = new ObjectTreeGroup(component);
                        }
                        container.Add(node);
                    }
                }

                container = node as ObjectTreeContainer;
            }

            return node;
        }

        public override string ToString()
        {
            // Throws NullReferenceException if no InitMe has run yet.
            return _document.ToString();
        }

        /// <summary>
        /// Returns the same brace-and-bracket text as ToString, not XML markup, and an empty string
        /// when no document is loaded.
        /// </summary>
        public string SerializeToXml()
        {
            if (_document != null)
            {
                return _document.ToString();
            }
            return string.Empty;
        }

        internal abstract class ObjectTreeObject
        {
            /// <summary>
            /// Null for the root and for detached nodes.
            /// </summary>
            internal ObjectTreeContainer parent;

            public ObjectTreeGroup Parent
            {
                // A parent that is a trunk, branch or the document reads as null.
                get { return parent as ObjectTreeGroup; }
            }

            internal ObjectTreeDocument Document
            {
                // Returns null for nodes in a subtree not attached under a document root.
                get
                {
                    ObjectTreeObject p = this;
                    while (p.parent != null)
                    {
                        p = p.parent;
                    }
                    return p as ObjectTreeDocument;
                }
            }

            public IEnumerable<T> AncestorsAndSelf<T>() where T : ObjectTreeNode
            {
                return GetAncestors<T>(true);
            }

            /// <summary>
            /// Yields upward while each object is a T, stopping at the first ancestor that is not.
            /// </summary>
            internal IEnumerable<T> GetAncestors<T>(bool self) where T : ObjectTreeNode
            {
                T n = ((self) ? this : this.parent) as T;
                while (n != null)
                {
                    yield return n;
                    n = n.parent as T;
                }
            }
        }

        internal abstract partial class ObjectTreeNode : ObjectTreeObject
        {
            /// <summary>
            /// Siblings form a circular singly linked ring: the last child's next is the first
            /// child, and a lone child points to itself.
            /// </summary>
            internal ObjectTreeNode next;

            internal string name;

            public virtual string Name
            {
                get { return name; }
            }

            public void Remove()
            {
                if (parent == null) throw new InvalidOperationException();
                parent.RemoveNode(this);
            }
        }

        internal abstract class ObjectTreeContainer : ObjectTreeNode
        {
            /// <summary>
            /// Null when empty, the last child of the ring (so content.next is the first), or, for
            /// a data node, the value string.
            /// </summary>
            internal object content;

            protected abstract void AfterAddNode(ObjectTreeNode node);

            public void Add(object content)
            {
                // A string passes validation only for a data node and is not stored here; data
                // values are set through Value.
                if (content == null)
                {
                    return;
                }
                ValidateAdd(content, this);
                var node = content as ObjectTreeNode;
                if (node != null)
                {
                    AddNode(node);
                    AfterAddNode(node);
                }
            }

            /// <summary>
            /// Strings go only to data nodes and data nodes accept nothing else; branches go only
            /// into trunks and trunks accept only branches.
            /// </summary>
            protected static void ValidateAdd(object o, ObjectTreeContainer to)
            {
                if ((o is string) && !(to is ObjectTreeData)) throw new ArgumentException();
                if (!(o is string) && (to is ObjectTreeData)) throw new ArgumentException();
                if ((o is ObjectTreeBranch) && !(to is ObjectTreeTrunk)) throw new ArgumentException();
                if (!(o is ObjectTreeBranch) && (to is ObjectTreeTrunk)) throw new ArgumentException();
            }

            private void AddNode(ObjectTreeNode node)
            {
                AssertAdd(node, this);
                // A node that already has a parent is not moved: a CloneNode copy is added and the
                // original stays put.
                if (node.parent != null)
                {
                    node = node.CloneNode();
                }
                AppendNode(node);
                TryCacheName(node);
            }

            private void TryCacheName(ObjectTreeNode node)
            {
                // Names are cached only once the container is attached under a document root.
                if (Document != null)
                {
                    Document.TryCacheName(node);
                }
            }

            /// <summary>
            /// Example: ring A,B has content B and B.next A; appending C sets C.next to A, B.next
            /// to C and content to C, giving order A,B,C.
            /// </summary>
            protected void AppendNode(ObjectTreeNode node)
            {
                if (node.parent != null)
                {
                    throw new InvalidOperationException();
                }

                node.parent = this;

                if (content == null)
                {
                    node.next = node;
                }
                else
                {
                    var old = (ObjectTreeNode)content;
                    node.next = old.next;
                    old.next = node;
                }
                content = node;
            }

            private void AssertAdd(ObjectTreeNode node, ObjectTreeContainer previous)
            {
            }

            /// <summary>
            /// Runs from content.next around to content; the parent check also stops the walk if a
            /// yielded node was removed meanwhile. A data node yields nothing because its content
            /// is a string.
            /// </summary>
            public IEnumerable<ObjectTreeNode> Nodes()
            {
                var node = content as ObjectTreeNode;
                if (node != null)
                {
                    do
                    {
                        node = node.next;
                        yield return node;
                    }
                    while (node.parent == this && node != content);
                }
            }

            /// <summary>
            /// Scans from the last child for node's predecessor. If that is node itself, node was
            /// the only child and the ring empties; if node was last, the predecessor becomes last.
            /// A trunk's index list is not touched here.
            /// </summary>
            internal void RemoveNode(ObjectTreeNode node)
            {
                if (node.parent != this)
                {
                    throw new InvalidOperationException();
                }

                var x = (ObjectTreeNode)content;
                while (x.next != node)
                {
                    x = x.next;
                }

                if (x == node)
                {
                    content = null;
                }
                else
                {
                    if (content == node)
                    {
                        content = x;
                    }
                    x.next = node.next;
                }

                node.parent = null;
                node.next = null;
            }

            public IEnumerable<T> Descendants<T>() where T : ObjectTreeNode
            {
                return GetDescendants<T>(false);
            }

            /// <summary>
            /// Stackless pre-order walk: descend to the first child when the current container has
            /// children, otherwise climb while the node is its parent's last child, then move to
            /// the next sibling, ending when the climb reaches this container. Trunk children come
            /// in append order, not index order.
            /// </summary>
            internal IEnumerable<T> GetDescendants<T>(bool self) where T : ObjectTreeNode
            {
                if (self)
                {
                    var t = this as T;
                    if (t != null)
                    {
                        yield return t;
                    }
                }

                ObjectTreeNode n = this;
                ObjectTreeContainer c = this;

                while (true)
                {
                    if (c != null && c.content is ObjectTreeNode)
                    {
                        n = ((ObjectTreeNode)c.content).next;
                    }
                    else
                    {
                        while (n != this && n == n.parent.content)
                        {
                            n = n.parent;
                        }

                        if (n == this)
                        {
                            break;
                        }

                        n = n.next;
                    }

                    var t = n as T;
                    if (t != null)
                    {
                        yield return t;
                    }

                    c = n as ObjectTreeContainer;
                }
            }
        }

        internal sealed class ObjectTreeData : ObjectTreeContainer
        {
            public ObjectTreeData(string name)
            {
                this.name = name;
            }

            public string Value
            {
                get { return content as string; }
                set { content = value; }
            }

            public override string ToString()
            {
                // Only double quotes are escaped; the name and other characters are written as
                // they are. Example: name a and value say "hi" give "a":"say \"hi\"".
                if (Value == null) return string.Format("\"{0}\":null", name);
                return string.Format("\"{0}\":\"{1}\"", name, Value.Replace("\"", "\\\""));
            }

            protected override void AfterAddNode(ObjectTreeNode node)
            {
                return;
            }
        }

        internal sealed class ObjectTreeGroup : ObjectTreeContainer
        {
            public ObjectTreeGroup(string name)
            {
                this.name = name;
            }

            public IEnumerable<ObjectTreeGroup> Groups()
            {
                return Nodes().OfType<ObjectTreeGroup>();
            }

            public override string ToString()
            {
                return string.Format("\"{0}\":{{{1}}}", name, string.Join(",", Nodes().Select(e => e.ToString())));
            }

            /// <summary>
            /// Hides the base Descendants when the static type is ObjectTreeGroup; it walks
            /// containers in the same pre-order and then filters by type.
            /// </summary>
            public new IEnumerable<T> Descendants<T>() where T : ObjectTreeNode
            {
                return GetDescendants(false).OfType<T>();
            }

            internal IEnumerable<ObjectTreeContainer> GetDescendants(bool self)
            {
                if (self)
                {
                    var c = this;
                    if (name == null || c.name == name)
                    {
                        yield return c;
                    }
                }

                ObjectTreeNode n = this;
                ObjectTreeContainer c0 = this;

                while (true)
                {
                    if (c0 != null && c0.content is ObjectTreeNode)
                    {
                        n = ((ObjectTreeNode)c0.content).next;
                    }
                    else
                    {
                        while (n != this && n == n.parent.content)
                        {
                            n = n.parent;
                        }

                        if (n == this)
                        {
                            break;
                        }

                        n = n.next;
                    }

                    var c = n as ObjectTreeContainer;
                    if (c != null)
                    {
                        yield return c;
                    }

                    c0 = c;
                }
            }

            protected override void AfterAddNode(ObjectTreeNode node)
            {
                return;
            }
        }

        internal sealed class ObjectTreeTrunk : ObjectTreeContainer
        {
            /// <summary>
            /// Index-ordered elements with null gaps where indexes were skipped. Example: setting
            /// index 2 then 0 leaves the list as branch0, null, branch2 but the ring as branch2,
            /// branch0.
            /// </summary>
            internal readonly IList<ObjectTreeNode> list = new List<ObjectTreeNode>();

            public ObjectTreeTrunk(string name)
            {
                this.name = name;
            }

            public int Count
            {
                // Includes null gaps, so it is one past the highest index set.
                get { return list.Count; }
            }

            public ObjectTreeNode this[int index]
            {
                get
                {
                    if (index < 0)
                    {
                        throw new ArgumentOutOfRangeException();
                    }
                    if (index >= list.Count)
                    {
                        // An index past the end gives null rather than an exception.
                        return null;
                    }
                    return list[index];
                }
                set
                {
                    if (index < 0)
                    {
                        throw new ArgumentOutOfRangeException();
                    }
                    // Only a branch passes, so null throws ArgumentException; AppendNode also
                    // throws if the branch already has a parent.
                    ValidateAdd(value, this);
                    while (list.Count <= index)
                    {
                        list.Add(null);
                    }
                    ObjectTreeNode old = list[index];
                    if (old != null)
                    {
                        // The old occupant leaves the ring before the new branch is linked into
                        // the same slot. Add is bypassed, so AfterAddNode and name caching do not
                        // run.
                        old.Remove();
                    }
                    AppendNode(value);
                    list[index] = value;
                }
            }

            public override string ToString()
            {
                // string.Join renders null gaps as empty, so a gap shows as an empty slot, e.g.
                // "items":[,{...}].
                return string.Format("\"{0}\":[{1}]", name, string.Join(",", list));
            }

            protected override void AfterAddNode(ObjectTreeNode node)
            {
                // Add on a trunk puts the branch at the next free index.
                list.Add(node);
            }
        }

        internal sealed class ObjectTreeBranch : ObjectTreeContainer
        {
            /// <summary>
            /// Computed on each call from the branch's position in the parent trunk's list, with
            /// invariant digits; a detached branch has a null name.
            /// </summary>
            public override string Name
            {
                get
                {
                    if (parent != null)
                    {
                        var trunk = (ObjectTreeTrunk)parent;
                        return "[" + trunk.list.IndexOf(this).ToString(CultureInfo.InvariantCulture) + "]";
                    }
                    return null;
                }
            }

            protected override void AfterAddNode(ObjectTreeNode node)
            {
                return;
            }

            public override string ToString()
            {
                // No name is written, since the enclosing trunk supplies it.
                return string.Format("{{{0}}}", string.Join(",", Nodes().Select(e=>e.ToString())));
            }
        }

        internal sealed class ObjectTreeDocument : ObjectTreeContainer
        {
            /// <summary>
            /// First-seen string for each name, compared ordinally.
            /// </summary>
            readonly IDictionary<string, string> _names = new Dictionary<string, string>(StringComparer.Ordinal);

            protected override void AfterAddNode(ObjectTreeNode node)
            {
                return;
            }

            internal void TryCacheName(ObjectTreeNode node)
            {
                if (node.name == null)
                {
                    return;
                }
                // The out argument is the document's own inherited name field, so each call
                // overwrites that field: with null when the name is new, or with the cached string
                // before it is copied to node.
                if (!_names.TryGetValue(node.name, out name))
                {
                    _names[node.name] = node.name;
                    return;
                }
                node.name = name;
            }

            public override string ToString()
            {
                // The root writes its children in one pair of braces with no name of its own.
                return "{" + string.Join(",", Nodes().Select(e => e.ToString())) + "}";
            }
        }

        /// <summary>
        /// Root of the tree; null until an InitMe overload runs.
        /// </summary>
        private ObjectTreeDocument _document;
    }
}
