/*
 * Abstract reader over XML that looks up values by data path and can hand out a sub-parser for a
 * path. The static GetParser overloads choose the implementation by source: an optimized node
 * parser for XmlNode and a navigator parser for XPathNavigator.
 */
using System.Xml;
using System.Xml.XPath;
using System.Collections.Generic;

namespace RalleTro.WELTERIX.DocEngine
{
    public abstract class XmlParser
    {
        internal static readonly List<XmlParser> EmptyXmlParserList = new List<XmlParser>();

        public static XmlParser GetParser(XmlNode xmlNode)
        {
            return new XmlNodeParserOptimized(xmlNode);
        }

        public static XmlParser GetParser(XPathNavigator navigator)
        {
            return new XPathNavigatorParser(navigator);
        }
        

        public abstract string GetValue(DataPath path);
        
        public abstract XmlParser GetParser(DataPath path);

        public abstract string Name { get; }

        public abstract string Value { get; }

        public abstract int ChildCount { get; }

        public abstract IList<KeyValuePair<DataPath, string>> GetAllValues();
    }
}
