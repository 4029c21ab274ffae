/*
 * Resolves paths by walking child nodes directly instead of running an XPath query. At each step
 * it takes the first child element whose first attribute value matches ordinally, whatever that
 * attribute's name.
 */
using System;
using System.Linq;
using System.Xml;

namespace RalleTro.WELTERIX.DocEngine
{
	public class XmlNodeParserOptimized : XmlNodeParser
	{
		public XmlNodeParserOptimized(XmlNode xmlNode) : base(xmlNode)
		{
		}

		protected override XmlNode GetNodeByPath(XmlNode startNode, DataPath path)
		{
			var currentNode = startNode;
			foreach (var pathPart in path.PathComponents)
			{
				if (DataPath.IsStepToCurrent(pathPart))
				{
					continue;
				}
				if (DataPath.IsStepToParent(pathPart))
				{
					currentNode = currentNode.ParentNode;
				}
				else
				{
					currentNode = currentNode.ChildNodes.OfType<XmlElement>().
						FirstOrDefault(n => n.Attributes.Count > 0 && n.Attributes[0].Value.Equals(pathPart, StringComparison.Ordinal));
				}
				if (currentNode == null)
				{
					return null;
				}
			}
			// A walk that ends where it began, such as an empty path or A then "..", gives null.
			return  ReferenceEquals(currentNode, startNode) ? null : currentNode;
		}
	}
}
