using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.TemplateAbstraction;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.TemplateModel
{
    /// <summary>
    /// Information of table cell
    /// </summary>
    public interface IExStaticTableCell : IExDocEngineWpfContainer, IStaticTableCell
    {
        /// <summary>
        /// Specifies number of rows to span within the containing cell
        /// </summary>
        int RowSpan { get; }
        /// <summary>
        /// Specifies number of columns to span within the containing cell
        /// </summary>
        int ColSpan { get; }
    }

    /// <summary>
    /// Information of table cell
    /// </summary>
    [DataContract]
    public class ExStaticTableCell : ExDocEngineWpfContainer, IExStaticTableCell
    {
        /// <summary>
        /// Number of rows to span within the containing cell
        /// </summary>
        [DataMember]
        public int RowSpan { get; internal set; }
        /// <summary>
        /// Number of columns to span within the containing cell
        /// </summary>
        [DataMember]
        public int ColSpan { get; internal set; }
        /// <summary>
        /// Column and Row give the grid position that GetStaticCell matches exactly. RowSpan and
        /// ColSpan do not take part in that lookup.
        /// </summary>
        [DataMember]
        public int Column { get; internal set; }
        [DataMember]
        public int Row { get; internal set; }
        [DataMember]
        public double PrintableBorderWidth { get; internal set; }
    }

    /// <summary>
    /// Collection of table cells
    /// </summary>
    [CollectionDataContract]
    public class ExStaticTableCellCollection : List<IExStaticTableCell>, IStaticCellCollection<IExStaticTableCell>
    {
        /// <summary>
        /// Parameterless constructor used when the collection is deserialized.
        /// </summary>
        public ExStaticTableCellCollection() { }

        public ExStaticTableCellCollection(IEnumerable<IExStaticTableCell> enumerable) :
            base(enumerable)
        { }

        /// <summary>
        /// Linear search that returns the first match. It returns null when no cell has this Row
        /// and Column, and a later cell at the same position is never returned.
        /// </summary>
        public IExStaticTableCell GetStaticCell(int row, int column)
        {
            return this.FirstOrDefault(f => f.Row == row && f.Column == column);
        }
    }
}
