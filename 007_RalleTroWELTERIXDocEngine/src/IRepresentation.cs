/*
 * Declares the writable side of a document representation. On top of the read-only queries, it
 * adds editing of values, indexed groups and node names, removal, merging in an XmlRepresentation,
 * and listing the names of child groups and data under a group path.
 */
using System.Collections.Generic;

namespace RalleTro.WELTERIX.DocEngine
{
    public interface IRepresentation : IRepresentationReadOnly
    {
        void RemoveIndexedChild(DataPath path, int childIndex);
        
        int AppendEmptyIndexedGroup(DataPath path);

        int CloneIndexedGroup(DataPath path, int sourceChildIndex);

        void ChangeNodeName(DataPath dataPath, string name);

        void SetDataValue(DataPath path, string value);

        void Merge(XmlRepresentation representation);

        void Remove(DataPath path);
        
        void SetIndexedDataValue(DataPath path, int index, string value);

        IEnumerable<string> GetChildGroupNames(DataPath groupPath);

        IEnumerable<string> GetChildDataNames(DataPath groupPath);

        bool IsGroupEmpty(DataPath groupPath);
    }
}
