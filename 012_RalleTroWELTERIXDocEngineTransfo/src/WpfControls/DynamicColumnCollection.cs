/*
 * An observable column list that funnels both list changes and individual column width changes
 * into a single GeometryChanged event. The event is raised with the collection as sender and null
 * args.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.WpfControls
{
    public class DynamicColumnCollection : ObservableCollection<DynamicColumn>, IList<DynamicColumn>
    {
        EventHandler _columnChanged;
        public event EventHandler GeometryChanged
        {
            add
            {
                _columnChanged += value;
            }
            remove
            {
                _columnChanged -= value;
            }
        }

        public DynamicColumnCollection()
            : base()
        {
            CollectionChanged += new NotifyCollectionChangedEventHandler(DynamicColumnCollection_CollectionChanged);
        }

        void DynamicColumnCollection_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (_columnChanged != null)
            {
                _columnChanged(this, null);
            }
        }
        /// <summary>
        /// Subscribes each inserted column after base.InsertItem. As a result, the
        /// CollectionChanged notification for the add fires before the column's own width changes
        /// are wired up.
        /// </summary>
        protected override void InsertItem(int index, DynamicColumn item)
        {
            base.InsertItem(index, item);
            item.GeometryChanged += new EventHandler(item_GeometryChanged);
        }

        /// <summary>
        /// The sender is replaced by the collection, so listeners cannot tell which column changed.
        /// </summary>
        void item_GeometryChanged(object sender, EventArgs e)
        {
            if (_columnChanged != null)
            {
                _columnChanged(this, null);
            }
        }
    }
}
