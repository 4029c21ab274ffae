/*
 * Keeps a table's rows and turns list changes, and Height changes of inserted rows, into one
 * GeometryChanged event with the collection as sender. Like the column collection it has no
 * SetItem override. A row put in by index replacement raises only the replace notice, and its
 * later height changes are not forwarded.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.WpfControls
{
    public class StaticRowCollection : ObservableCollection<StaticRow>
    {
        public event EventHandler GeometryChanged;

        public StaticRowCollection()
        {
            this.CollectionChanged += new NotifyCollectionChangedEventHandler(StaticRowCollection_CollectionChanged);
        }

        private void StaticRowCollection_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (GeometryChanged != null)
            {
                GeometryChanged(this, null);
            }
        }

        protected override void InsertItem(int index, StaticRow item)
        {
            base.InsertItem(index, item);
            // Hooked after base.InsertItem and never unhooked, so a removed row keeps reporting
            // its Height changes through this collection.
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
