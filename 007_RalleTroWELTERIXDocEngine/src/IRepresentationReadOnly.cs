/*
 * Declares read access to a document representation addressed by DataPath. This covers single,
 * indexed and multiple values, child counts, path existence, path expansion under per-level
 * minimum row counts, and XML serialization.
 */
using System.Collections.Generic;

namespace RalleTro.WELTERIX.DocEngine
{
    public interface IRepresentationReadOnly
    {
        string TemplateHandle { get; set; }

        string GetIndexedValue(DataPath path, int index);

        IEnumerable<string> GetValues(DataPath path);

        int GetChildCount(DataPath path);

        bool HasPath(DataPath path);

        IEnumerable<DataPath> ExpandDataPath(DataPath dataPath, params IMinRowCountValue[] minRowCountValues);

        string GetValue(DataPath path);

        void SerializeToXml(System.Xml.XmlWriter writer);
    }
}
