/*
 * Template model of a dynamic table. It holds the bound data name, column widths, per-column cells
 * of the dynamic row, static header and footer rows and cells, and many layout and sizing
 * settings. GetCell searches the dynamic cells, while GetHeaderCell and GetFooterCell delegate to
 * the static cell collections. Those collections are exposed as interfaces but stored in private
 * members of the concrete ExStaticTableCellCollection type, and that private member is what the
 * contract serializes. Size and Point values travel as invariant strings through private contract
 * properties.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Windows;
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.TemplateAbstraction;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.TemplateModel
{
    [DataContract]
    public class ExDynamicTable : ExDocEnginePrintableWpfControl, IExDynamicTable
    {
        [DataMember]
        public string BoundTo { get; internal set; }

        [DataMember]
        public IList<IExDynamicColumn> PrintableColumns { get; internal set; }

        [DataMember]
        public double PrintableDefaultRowHeight { get; internal set; }

        [DataMember]
        public IList<IExDynamicTableCell> Cells { get; internal set; }

        /// <summary>
        /// Returns the first dynamic cell whose Column matches, or null when none does; Cells must
        /// be set before this is called.
        /// </summary>
        public IExDynamicTableCell GetCell(int column)
        {
            return Cells.FirstOrDefault(f => f.Column == column);
        }

        [DataMember]
        public IList<IExStaticRow> HeaderRows { get; internal set; }

        [DataMember]
        public IList<IExStaticRow> FooterRows { get; internal set; }

        [DataMember]
        public int HeaderRowCount { get; internal set; }

        [DataMember]
        public int FooterRowCount { get; internal set; }

        /// <summary>
        /// Delegates to the header collection's GetStaticCell, which decides how row and column are
        /// matched; HeaderCells must be set first.
        /// </summary>
        public IExStaticTableCell GetHeaderCell(int row, int column)
        {
            return HeaderCells.GetStaticCell(row, column);
        }

        /// <summary>
        /// Delegates in the same way to the footer collection; FooterCells must be set first.
        /// </summary>
        public IExStaticTableCell GetFooterCell(int row, int column)
        {
            return FooterCells.GetStaticCell(row, column);
        }

        // начало PARTIAL кода, связанного с обходом ограничений wcf
        [DataMember(Name = "HeaderCells")]
        ExStaticTableCellCollection HeaderCellsInternal { get; set; }

        [IgnoreDataMember]
        public IStaticCellCollection<IExStaticTableCell> HeaderCells
        {
            get { return HeaderCellsInternal; }
            // A given ExStaticTableCellCollection is stored as is, while any other implementation
            // is passed to the ExStaticTableCellCollection constructor, so the stored member has
            // the concrete type the contract serializes.
            internal set
            {
                var cellCollection = value as ExStaticTableCellCollection;
                if (cellCollection != null)
                {
                    HeaderCellsInternal = cellCollection;
                    return;
                }
                HeaderCellsInternal = new ExStaticTableCellCollection(value);
            }
        }

        [DataMember(Name = "FooterCells")]
        ExStaticTableCellCollection FooterCellsInternal { get; set; }

        [IgnoreDataMember]
        public IStaticCellCollection<IExStaticTableCell> FooterCells
        {
            get { return FooterCellsInternal; }
            // Follows the same rule as HeaderCells: a concrete collection is kept, and anything
            // else is wrapped.
            internal set
            {
                var cellCollection = value as ExStaticTableCellCollection;
                if (cellCollection != null)
                {
                    FooterCellsInternal = cellCollection;
                    return;
                }
                FooterCellsInternal = new ExStaticTableCellCollection(value);
            }
        }

        // конец PARTIAL кода, связанного с обходом ограничений wcf

        [DataMember]
        public double PrintableHeaderHeight { get; internal set; }

        [DataMember]
        public double PrintableFooterHeight { get; internal set; }

        [IgnoreDataMember]
        public Size PrintableSizeOnAdditionalPage { get; internal set; }

        /// <summary>
        /// The size on additional pages is exchanged as invariant text, and an empty string gives 0
        /// by 0.
        /// </summary>
        [DataMember(Name = "PrintableSizeOnAdditionalPage")]
        private string PrintableSizeOnAdditionalPageContract
        {
            get { return PrintableSizeOnAdditionalPage.SizeToString(); }
            set { PrintableSizeOnAdditionalPage = value.SizeFromString(); }
        }

        [IgnoreDataMember]
        public Point PrintableLocationOnAdditionalPage { get; internal set; }

        /// <summary>
        /// The location on additional pages is exchanged as invariant text, and an empty string
        /// gives the point 0,0.
        /// </summary>
        [DataMember(Name = "PrintableLocationOnAdditionalPage")]
        private string PrintableLocationOnAdditionalPageContract
        {
            get { return PrintableLocationOnAdditionalPage.PointToString(); }
            set { PrintableLocationOnAdditionalPage = value.PointFromString(); }
        }

        [DataMember]
        public bool RepeatHeader { get; internal set; }

        [DataMember]
        public bool ShowBorder { get; internal set; }

        [DataMember]
        public bool ColumnWidthChange { get; internal set; }

        [DataMember]
        public bool RowHeightChange { get; internal set; }

        [DataMember]
        public FontSizeChangeMode FontSizeChangeMode { get; internal set; }

        [DataMember]
        public bool HeaderFontSizeChange { get; internal set; }

        [DataMember]
        public bool FooterFontSizeChange { get; internal set; }

        [DataMember]
        public int MinimumDynamicRowCount { get; internal set; }

        [DataMember]
        public double PrintableCommonBorderWidth { get; internal set; }

        [DataMember]
        public bool AllowSeparateStaticRows { get; internal set; }

        [DataMember]
        public bool FullExportOnFirstPage { get; internal set; }

        [DataMember]
        public double PrintableAdditionalTablesToRightIndent { get; internal set; }

        [DataMember]
        public int AdditionalTablesToRightCount { get; internal set; }

        /// <summary>
        /// Holds IMinRowCountValue items, such as those made by ExMinRowCountValue.Create, each
        /// pairing a Level with a minimum row Value.
        /// </summary>
        [DataMember]
        public IMinRowCountValue[] MinRowCount { get; internal set; }
    }
}
