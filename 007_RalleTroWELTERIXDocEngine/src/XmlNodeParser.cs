/*
 * Reads document data from an XmlNode of document, group and data elements. A DataPath is resolved
 * by building a relative XPath, which subclasses may replace. GetAllValues flattens the tree into
 * path-value pairs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;

namespace RalleTro.WELTERIX.DocEngine
{
	public class XmlNodeParser : XmlParser
	{
		private readonly XmlNode _xmlNode;

		public XmlNodeParser(XmlNode xmlNode)
		{
			if (xmlNode == null)
			{
				throw new ArgumentNullException("xmlNode");
			}
			_xmlNode = xmlNode;
		}

		protected virtual XmlNode GetNodeByPath(XmlNode startNode, DataPath path)
		{
			var xPathBuilder = new StringBuilder();
			foreach (var pathPart in path.PathComponents)
			{
				if (DataPath.IsStepToCurrent(pathPart))
				{
					continue;
				}if (DataPath.IsStepToParent(pathPart))
				{
					xPathBuilder.Append("/..");
				}
				else
				{
					xPathBuilder.AppendFormat("/node()[@name='{0}']", pathPart);
				}
			}
			var xPath = xPathBuilder.ToString();
			// An empty path, or one made only of "." steps, builds no XPath and yields null rather
			// than the start node.
			return string.IsNullOrWhiteSpace(xPath) ? null : startNode.SelectSingleNode(xPath.TrimStart('/'));
		}

		public override string GetValue(DataPath path)
		{
			var node = GetNodeByPath(_xmlNode,path);
			return node == null ? null : node.InnerText;
		}

		public override XmlParser GetParser(DataPath path)
		{
			var node = GetNodeByPath(_xmlNode,path);
			return node==null?null:XmlParser.GetParser(node);
		}

		public override IList<KeyValuePair<DataPath,string>> GetAllValues()
		{
			var result = new List<KeyValuePair<DataPath, string>>();
			RecursiveExplore(_xmlNode, DataPath.EmptyPath,result);
			return result;
		}
		
		/// <summary>
		/// Non-element nodes such as text are skipped. Elements other than document, group and data
		/// are ignored together with their whole subtree, and the walk yields nothing when started
		/// on a non-element node such as an XmlDocument. Pairs come out in document order, and the
		/// document element adds no path step.
		/// </summary>
		private static void RecursiveExplore(XmlNode currentNode, DataPath currentPath, List<KeyValuePair<DataPath, string>> output)
		{
			if (currentNode.NodeType != XmlNodeType.Element)
			{
				return;
			}
			if (currentNode.Name.Equals("document"))
			{
				var children = currentNode.ChildNodes;
				foreach (XmlNode child in children)
				{
					RecursiveExplore(child, currentPath, output);
				}
			}
			else if (currentNode.Name.Equals("group"))
			{
				var groupName = currentNode.Attributes["name"].Value;
				var children = currentNode.ChildNodes;
				foreach (XmlNode child in children)
				{
					RecursiveExplore(child, currentPath.Combine(DataPath.Parse(groupName) as RelativeDataPath), output);
				}
			}
			else if (currentNode.Name.Equals("data"))
			{
				var dataName = currentNode.Attributes["name"].Value;
				var dataValue = currentNode.InnerText;
				output.Add(new KeyValuePair<DataPath, string>(currentPath.Combine(DataPath.Parse(dataName) as RelativeDataPath), dataValue));
			}
		}

		public override string Name
		{
			get { return _xmlNode.Name; }
		}

		public override string Value
		{
			get { return _xmlNode.InnerText; }
		}

		/// <summary>
		/// Every child node is counted, including text nodes, unlike XPathNavigatorParser, which
		/// counts elements only.
		/// </summary>
		public override int ChildCount
		{
			get { return _xmlNode.ChildNodes.Count; }
		}
	}
}
