/*
 * Holds a static table's cells and funnels every change into one GeometryChanged event, with the
 * collection as sender and null arguments. Adding, removing, moving, replacing or clearing cells
 * fires the event through CollectionChanged. A geometry change inside any inserted or replaced
 * cell fires it through item_GeometryChanged.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.WpfControls
{
    public class StaticCellCollection : ObservableCollection<StaticTableCell>, IStaticCellCollection
    {
        public event EventHandler GeometryChanged;

        public StaticCellCollection()
        {
            this.CollectionChanged += new NotifyCollectionChangedEventHandler(StaticCellCollection_CollectionChanged);
        }

        private void StaticCellCollection_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (GeometryChanged != null)
            {
                GeometryChanged(this, null);
            }
        }

        /// <summary>
        /// The geometry handler is attached on insert and replace and never detached, so a removed
        /// or replaced cell still raises this collection's event.
        /// </summary>
        protected override void InsertItem(int index, StaticTableCell item)
        {
            base.InsertItem(index, item);
            // Attached after base.InsertItem has already raised CollectionChanged, so the
            // insertion itself is reported once, through the collection and not through the cell.
            item.GeometryChanged += new EventHandler(item_GeometryChanged);
        }

        protected override void SetItem(int index, StaticTableCell item)
        {
            base.SetItem(index, item);
            item.GeometryChanged += new EventHandler(item_GeometryChanged);
        }

        void item_GeometryChanged(object sender, EventArgs e)
        {
            if (GeometryChanged != null)
            {
                GeometryChanged(this, null);
            }
        }

        /// <summary>
        /// A linear search on the cell's own Row and Column, not on its list index, returning the
        /// first match or null. Spanned positions do not match: a cell at (0,0) with ColSpan 2 is
        /// not returned for (0,1).
        /// </summary>
        public StaticTableCell GetStaticCell(int row, int column)
        {
            foreach (StaticTableCell cell in this)
            {
                if (cell.Row == row && cell.Column == column)
                {
                    return cell;
                }
            }
            return null;
        }
    }
}
