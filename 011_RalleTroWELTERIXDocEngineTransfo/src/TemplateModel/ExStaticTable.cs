/*
 * Describes a serializable static table control: column and row definitions, a cell collection,
 * border settings, and flags for column width, row height and font size changes.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.TemplateAbstraction;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.TemplateModel
{
    /// <summary>
    /// Control to position child controls within a grid.
    /// Contains rows and columns controls to align children within
    /// </summary>
    public interface IExStaticTable : IExDocEnginePrintableWpfControl, IStaticTable<IExStaticColumn, IExStaticRow, IExStaticTableCell> { }

    /// <summary>
    /// Control to position child controls within a grid.
    /// Contains rows and columns controls to align children within
    /// </summary>
    [DataContract]
    public class ExStaticTable : ExDocEnginePrintableWpfControl, IExStaticTable
    {
        [DataMember]
        public IList<IExStaticColumn> PrintableColumns { get; internal set; }
        [DataMember]
        public IList<IExStaticRow> PrintableRows { get; internal set; }
        /// <summary>
        /// Delegates to the cell collection, which returns the first cell whose Row and Column
        /// match exactly, or null if none does. A spanning cell is found only by its own start
        /// coordinates.
        /// </summary>
        public IExStaticTableCell GetCell(int row, int column)
        {
            return Cells.GetStaticCell(row, column);
        }
        /// <summary>
        /// Serialized under the name Cells as the concrete collection type, because the public
        /// interface-typed property is ignored by the contract.
        /// </summary>
        [DataMember(Name = "Cells")]
        private ExStaticTableCellCollection CellsInternal { get; set; }

        [IgnoreDataMember]
        public IStaticCellCollection<IExStaticTableCell> Cells
        {
            get { return CellsInternal; }
            internal set
            {
                // A collection of the concrete type is kept as the same instance, so later changes
                // the caller makes to it show up in the table.
                var collection = value as ExStaticTableCellCollection;
                if (collection != null)
                {
                    CellsInternal = collection;
                }
                else
                {
                    // Any other collection is copied into a new one. A null value reaches this
                    // branch, where the List constructor throws ArgumentNullException.
                    CellsInternal = new ExStaticTableCellCollection(value);
                }
            }
        }
        [DataMember]
        public bool ShowBorder { get; internal set; }
        [DataMember]
        public bool ColumnWidthChange { get; internal set; }
        [DataMember]
        public bool RowHeightChange { get; internal set; }
        [DataMember]
        public FontSizeChangeMode FontSizeChangeMode { get; internal set; }
        [DataMember]
        public double PrintableCommonBorderWidth { get; internal set; }
    }
}
