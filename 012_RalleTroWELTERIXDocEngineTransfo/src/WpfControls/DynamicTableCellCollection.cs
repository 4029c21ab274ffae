using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.WpfControls {
    /// <summary>
    /// A collection of cells for the dynamic table.
    /// </summary>
    public class DynamicTableCellCollection : ObservableCollection<DynamicTableCell> {
        /// <summary>
        /// This event is raised both when the collection changes and when any contained cell
        /// changes its Column.
        /// </summary>
        private EventHandler _geometryChanged;

        /// <summary>
        /// An event notifying listeners when the geometry of the table has changed. This is for
        /// example when a cell is added.
        /// </summary>
        public event EventHandler GeometryChanged {
            add {
                EventHandler evtHandler = _geometryChanged;
                EventHandler oldEvtHandler;

                do {
                    oldEvtHandler = evtHandler;
                    EventHandler newEvtHandler = (EventHandler)Delegate.Combine(oldEvtHandler, value);
                    evtHandler = System.Threading.Interlocked.CompareExchange(ref _geometryChanged, newEvtHandler, oldEvtHandler);
                } while (evtHandler != oldEvtHandler);
            }
            remove {
                EventHandler evtHandler = _geometryChanged;
                EventHandler oldEvtHandler;

                do {
                    oldEvtHandler = evtHandler;
                    EventHandler newEvtHandler = (EventHandler)Delegate.Remove(oldEvtHandler, value);
                    evtHandler = System.Threading.Interlocked.CompareExchange(ref _geometryChanged, newEvtHandler, oldEvtHandler);
                } while (evtHandler != oldEvtHandler);
            }
        }

        ///<summary>
        /// Constructor
        ///</summary>
        public DynamicTableCellCollection() {
            // Any add, remove, move, replace or reset raises GeometryChanged, so the owning table
            // rebuilds its grid.
            CollectionChanged += DynamicTableCellCollection_CollectionChanged;
        }

        void DynamicTableCellCollection_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e) {
            if (_geometryChanged != null) {
                _geometryChanged(this, null);
            }
        }

        /// <summary>
        /// A cell's Column change is forwarded as a collection geometry change. The subscription is
        /// added on insert and replace and never removed, so a cell that is removed or replaced keeps
        /// notifying this collection.
        /// </summary>
        protected override void InsertItem(int index, DynamicTableCell item) {
            base.InsertItem(index, item);

            item.GeometryChanged += item_GeometryChanged;
        }

        protected override void SetItem(int index, DynamicTableCell item) {
            base.SetItem(index, item);

            item.GeometryChanged += item_GeometryChanged;
        }

        private void item_GeometryChanged(object sender, System.EventArgs e) {
            if (_geometryChanged != null) {
                _geometryChanged(this, null);
            }
        }
    }
}
