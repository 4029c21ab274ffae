/*
 * Keeps a table's columns and reports any list change, or any Width change of an inserted column,
 * as one GeometryChanged event with the collection as sender. There is no SetItem override. A
 * column put in by index replacement raises only the replace notice, and its later width changes
 * are not forwarded.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.WpfControls
{
    public class StaticColumnCollection : ObservableCollection<StaticColumn>
    {
        public event EventHandler GeometryChanged;

        public StaticColumnCollection()
        {
            this.CollectionChanged += new NotifyCollectionChangedEventHandler(StaticColumnCollection_CollectionChanged);
        }

        private void StaticColumnCollection_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (GeometryChanged != null)
            {
                GeometryChanged(this, null);
            }
        }

        protected override void InsertItem(int index, StaticColumn item)
        {
            base.InsertItem(index, item);
            // Subscribed after the base insert and never unsubscribed, so a column that has been
            // removed still forwards its Width changes here.
            item.GeometryChanged += new EventHandler(item_GeometryChanged);
        }

        void item_GeometryChanged(object sender, EventArgs e)
        {
            if (GeometryChanged != null)
            {
                GeometryChanged(this, null);
            }
        }

    }
}
