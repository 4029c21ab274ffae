/*
 * Keeps one cell's column index as a dependency property and raises GeometryChanged whenever that
 * index changes. DynamicTableCellCollection subscribes to this event for each cell inserted or
 * set, and DynamicTable turns the collection's event into a rebuild of its grid.
 */
using System.Windows;
using System;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.WpfControls {
    /// <summary>
    /// Class defining a single line cell for the DynamicTable.
    /// </summary>
    public class DynamicTableCell : DocEngineWpfContainer {
        /// <summary>
        /// Register the "Column" <see cref="DependencyProperty"/>.
        /// </summary>
        public static readonly DependencyProperty ColumnProperty =
            DependencyProperty.Register(
                "Column",
                typeof(int),
                typeof(DynamicTableCell),
                new PropertyMetadata(ColumnChanged));

        ///<summary>
        /// Constructor
        ///</summary>
        public DynamicTableCell() {
            // Column starts at -1, so DynamicTable.GetCell, which matches only exact column
            // indexes from 0 upward, skips the cell until a real column is set.
            Column = -1;
        }

        private EventHandler _geometryChanged;

        /// <summary>
        /// Gets or sets the geometry changed event.
        /// </summary>
        public event EventHandler GeometryChanged {
            add {
                EventHandler evtHandler = _geometryChanged;
                EventHandler oldEvtHandler;

                // Lock-free add: combine the handler with a snapshot, and publish it only if the
                // field still holds that snapshot; otherwise retry with the newer list, so
                // concurrent adds are not lost.
                do {
                    oldEvtHandler = evtHandler;
                    EventHandler newEvtHandler = (EventHandler)Delegate.Combine(oldEvtHandler, value);
                    evtHandler = System.Threading.Interlocked.CompareExchange(ref _geometryChanged, newEvtHandler, oldEvtHandler);
                } while (evtHandler != oldEvtHandler);
            }
            remove {
                EventHandler evtHandler = _geometryChanged;
                EventHandler oldEvtHandler;

                // Same retry loop for removal.
                do {
                    oldEvtHandler = evtHandler;
                    EventHandler newEvtHandler = (EventHandler)Delegate.Remove(oldEvtHandler, value);
                    evtHandler = System.Threading.Interlocked.CompareExchange(ref _geometryChanged, newEvtHandler, oldEvtHandler);
                } while (evtHandler != oldEvtHandler);
            }
        }

        /// <summary>
        /// WPF calls this only when Column really changes value, so setting the same index again
        /// raises nothing.
        /// </summary>
        static void ColumnChanged(DependencyObject dobject, DependencyPropertyChangedEventArgs args) {
            DynamicTableCell dynamicTableCell = dobject as DynamicTableCell;
            // The field is null until a subscriber is added, for example while the constructor
            // sets -1; the event is raised with null arguments.
            if (dynamicTableCell != null && dynamicTableCell._geometryChanged != null) {
                dynamicTableCell._geometryChanged(dynamicTableCell, null);
            }
        }

        /// <summary>
        /// Gets or sets the column index of the cell.
        /// </summary>
        public int Column {
            get {
                return (int)GetValue(ColumnProperty);
            }

            set {
                SetValue(ColumnProperty, value);
            }
        }
    }
}
