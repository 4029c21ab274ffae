/*
 * Presents a document held in a possibly null XPathNavigator, keyed by template handle. Every
 * lookup goes through a parser from XmlParser.GetParser. With a null navigator, ToString gives an
 * empty string, CreateNavigator and GetValue give null, HasPath gives false and GetChildCount
 * gives -1.
 */
using System.Collections.Generic;
using System.Xml.XPath;

namespace RalleTro.WELTERIX.DocEngine
{
	internal class XPathNavigatorRepresentation : XmlRepresentation
	{
		private readonly XPathNavigator _navigator;

		public XPathNavigatorRepresentation(string templateHandle, XPathNavigator navigator)
			: base(templateHandle)
		{
			_navigator = navigator;
		}

		public override string ToString()
		{
			return _navigator == null ? string.Empty : _navigator.OuterXml;
		}

		/// <summary>
		/// A clone is handed out so that callers who move it don't shift the stored position.
		/// </summary>
		public override XPathNavigator CreateNavigator()
		{
			return _navigator == null ? null : _navigator.Clone();
		}

		public override string GetValue(DataPath path)
		{
			return _navigator == null ? null : XmlParser.GetParser(_navigator).GetValue(path);
		}

		protected internal override IList<KeyValuePair<DataPath, string>> GetAllValues()
		{
			return XmlParser.GetParser(_navigator).GetAllValues();
		}

		public override bool HasPath(DataPath path)
		{
			// A path exists exactly when the parser can resolve a sub-parser for it.
			return _navigator != null && XmlParser.GetParser(_navigator).GetParser(path) != null;
		}

		public override int GetChildCount(DataPath path)
		{
			// When the path is not found, GetParser returns null and -1 is returned.
			if (_navigator == null)
				return -1;
			var parser = XmlParser.GetParser(_navigator).GetParser(path);
			return parser == null ? -1 : parser.ChildCount;
		}
	}
}
