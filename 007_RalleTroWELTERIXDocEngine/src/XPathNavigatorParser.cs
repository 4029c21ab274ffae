/*
 * Reads document data through an XPathNavigator laid out as a document element holding nested
 * group and data elements, each with a name attribute. A DataPath is resolved one step at a time.
 * The result can be read as a value, wrapped in a child parser for further relative lookups, or
 * flattened into path-value pairs for the whole document.
 */
using System;
using System.Collections.Generic;
using System.Xml.XPath;

namespace RalleTro.WELTERIX.DocEngine
{
	internal class XPathNavigatorParser : XmlParser
	{
		private readonly XPathNavigator _navigator;

		public XPathNavigatorParser(XPathNavigator navigator)
		{
			if (navigator == null)
			{
				throw new ArgumentNullException("navigator");
			}
			_navigator = navigator;
		}

		/// <summary>
		/// Works on a clone so the stored navigator never moves. The walk first tries to enter a
		/// document child; if there is none, it starts from the node itself. A "." step is skipped,
		/// and a ".." step above the root gives null. Any unmatched name also gives null. An empty
		/// path returns the start node.
		/// </summary>
		private XPathNavigator GetNavigatorByPath(XPathNavigator startNavigator, DataPath path)
		{
			var currentNavigator = startNavigator.Clone();
			currentNavigator.MoveToChild("document", string.Empty);
			foreach (var pathPart in path.PathComponents)
			{
				if (DataPath.IsStepToCurrent(pathPart))
				{
					continue;
				}
				if (DataPath.IsStepToParent(pathPart))
				{
					if (!currentNavigator.MoveToParent())
					{
						return null;
					}
					continue;
				}
				// A data element wins over a group with the same name, and only the first match at
				// each level is used.
				var dataIterator = currentNavigator.Select(string.Format("data[@name=\"{0}\"]", pathPart));
				if (dataIterator.MoveNext())
				{
					currentNavigator = dataIterator.Current;
					continue;
				}
				var groupIterator = currentNavigator.Select(string.Format("group[@name=\"{0}\"]", pathPart));
				if (groupIterator.MoveNext())
				{
					currentNavigator = groupIterator.Current;
					continue;
				}
				return null;
			}
			return currentNavigator;
		}

		public override string GetValue(DataPath path)
		{
			var navigator = GetNavigatorByPath(_navigator, path);
			return navigator == null ? null : navigator.Value;
		}

		public override IList<KeyValuePair<DataPath, string>> GetAllValues()
		{
			var result = new List<KeyValuePair<DataPath, string>>();
			// Groups are processed before data at every level. For example, document > group A
			// holding data B = "x", followed by data C with no content, gives A combined with B =
			// "x", then C = "".
			ProcessGroup(GetNavigatorByPath(_navigator, DataPath.EmptyPath),DataPath.EmptyPath,result);
			return result;
		}

		private static void ProcessGroup(XPathNavigator navigator, DataPath currentPath, List<KeyValuePair<DataPath, string>> output)
		{
			var clone = navigator.Clone();
			// The document element has no name attribute, so the top-level path stays empty.
			// Reading the attribute moves the clone, so it has to move back to the element before
			// its children are selected.
			if (clone.MoveToAttribute("name", string.Empty))
			{
				var name = clone.Value;
				currentPath = currentPath.Combine(DataPath.Parse(name) as RelativeDataPath);
				clone.MoveToParent();
			}
			var childGroupIterator = clone.SelectChildren("group", string.Empty);
			foreach (XPathNavigator childGroup in childGroupIterator)
			{
				ProcessGroup(childGroup,currentPath,output);	
			}
			var dataIterator = clone.SelectChildren("data", string.Empty);
			foreach (XPathNavigator data in dataIterator)
			{
				ProcessData(data,currentPath,output);
			}
		}

		private static void ProcessData(XPathNavigator navigator, DataPath currentPath, List<KeyValuePair<DataPath, string>> output)
		{
			var clone = navigator.Clone();
			if (clone.MoveToAttribute("name", string.Empty))
			{
				var name = clone.Value;
				clone.MoveToParent();
				// Only the first child's value is taken, and a data element with no children is
				// recorded as an empty string.
				if (clone.MoveToFirstChild())
				{
					var value = clone.Value;
					output.Add(new KeyValuePair<DataPath, string>(currentPath.Combine(DataPath.Parse(name) as RelativeDataPath), value));
					clone.MoveToParent();
				}
				else
				{
					output.Add(new KeyValuePair<DataPath, string>(currentPath.Combine(DataPath.Parse(name) as RelativeDataPath),string.Empty));
				}				
			}
		}

		public override string Name
		{
			get { return _navigator.Name; }
		}

		public override string Value
		{
			get { return _navigator.Value; }
		}

		/// <summary>
		/// The returned parser wraps the found node, so later paths on it resolve relative to that
		/// node.
		/// </summary>
		public override XmlParser GetParser(DataPath path)
		{
			var navigator = GetNavigatorByPath(_navigator, path);
			return navigator == null ? null : new XPathNavigatorParser(navigator);
		}

		/// <summary>
		/// Only element children are counted; text nodes are not.
		/// </summary>
		public override int ChildCount
		{
			get { return _navigator.SelectChildren(XPathNodeType.Element).Count; }
		}
	}
}
