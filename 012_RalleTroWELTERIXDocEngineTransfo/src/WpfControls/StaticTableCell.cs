/*
 * Represents one table cell as a container whose position, spans and border width are dependency
 * properties. All five share the ParamChanged callback, which raises the plain GeometryChanged
 * event. The cell collection forwards that event so the owning table rebuilds its grid. A new cell
 * starts unplaced at row and column -1, spans one row and one column, and copies
 * DefaultBorderWidth.
 */
using System;
using System.Windows;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.WpfControls
{
    public class StaticTableCell : DocEngineWpfContainer
    {

        public static readonly DependencyProperty RowSpanProperty;
        public static readonly DependencyProperty ColSpanProperty;
        public static readonly DependencyProperty ColumnProperty;
        public static readonly DependencyProperty RowProperty;
        public static readonly DependencyProperty BorderWidthProperty;

        /// <summary>
        /// Read only by the constructor, so changing it affects cells created afterwards and leaves
        /// existing cells as they are.
        /// </summary>
        public static double DefaultBorderWidth = 0.5;

        static StaticTableCell()
        {
            RowSpanProperty = DependencyProperty.Register("RowSpan", typeof(int), typeof(StaticTableCell), new PropertyMetadata(ParamChanged));
            ColSpanProperty = DependencyProperty.Register("ColSpan", typeof(int), typeof(StaticTableCell), new PropertyMetadata(ParamChanged));
            ColumnProperty = DependencyProperty.Register("Column", typeof(int), typeof(StaticTableCell), new PropertyMetadata(ParamChanged));
            // Row alone is registered as attached, yet it is read and written through the Row
            // property like the others.
            RowProperty = DependencyProperty.RegisterAttached("Row", typeof(int), typeof(StaticTableCell), new PropertyMetadata(ParamChanged));
            BorderWidthProperty = DependencyProperty.Register("BorderWidth", typeof(double), typeof(StaticTableCell), new PropertyMetadata(ParamChanged));

        }

        public StaticTableCell()
        {
            // These sets do run ParamChanged, but a brand-new cell has no GeometryChanged
            // subscribers yet, so no event is raised.
            this.RowSpan = 1;
            this.ColSpan = 1;
            this.Row = -1;
            this.Column = -1;
            this.BorderWidth = DefaultBorderWidth;
        }

        public event EventHandler GeometryChanged;

        /// <summary>
        /// WPF calls this only on an actual value change, so assigning an equal value raises
        /// nothing.
        /// </summary>
        private static void ParamChanged(DependencyObject dobject, DependencyPropertyChangedEventArgs args)
        {
            StaticTableCell cell = dobject as StaticTableCell;
            if (cell != null && cell.GeometryChanged != null)
            {   
                cell.GeometryChanged(cell, null);
            }
        }

        public int RowSpan
        {
            get { return (int)GetValue(RowSpanProperty); }
            set { SetValue(RowSpanProperty, value); }
        }
        public int ColSpan
        {
            get { return (int)GetValue(ColSpanProperty); }
            set { SetValue(ColSpanProperty, value); }
        }
        public int Column
        {
            get { return (int)GetValue(ColumnProperty); }
            set { SetValue(ColumnProperty, value); }
        }
        public int Row
        {
            get { return (int)GetValue(RowProperty); }
            set { SetValue(RowProperty, value); }
        }
        public double BorderWidth
        {
            get { return (double)GetValue(BorderWidthProperty); }
            set { SetValue(BorderWidthProperty, value); }
        }
        /// <summary>
        /// Converted to PDF units from BorderWidth on each read.
        /// </summary>
        public double PrintableBorderWidth { get { return LengthUnitHelper.WpfPixelsToPdfPixels(this.BorderWidth); } }
    }
}
