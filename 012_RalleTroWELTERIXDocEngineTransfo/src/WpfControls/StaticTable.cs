/*
 * Lays out a static table in WPF from three observable collections of rows, columns and cells. A
 * geometry change in any of them, the Loaded event, or a change to ShowBorder or CommonBorderWidth
 * calls UpdateControlTemplate. That method rebuilds the Grid named theGrid inside the applied
 * template. It adds one fixed-size definition per column and row, places each cell by its Row,
 * Column and spans, and, when ShowBorder is on, gives each cell a black Border sized to the
 * columns and rows it covers. Printable* members expose the same data in PDF units.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Markup;
using System.ComponentModel;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.WpfControls
{
    /// <summary>
    /// Child elements written inside the table in XAML are added to Cells.
    /// </summary>
    [ContentProperty("Cells")]
    public class StaticTable : TableBase, IStaticTable
    {
        public static readonly DependencyProperty BoundToProperty;
        public static readonly DependencyProperty ShowBorderProperty;
        public static readonly DependencyProperty ColumnWidthChangeProperty;
        public static readonly DependencyProperty RowHeightChangeProperty;
        public static readonly DependencyProperty FontSizeChangeModeProperty;
        public static readonly DependencyProperty CommonBorderWidthProperty;

        static StaticTable()
        {
            BoundToProperty = DependencyProperty.Register("BoundTo", typeof(string), typeof(StaticTable), null);
            // Only ShowBorder and CommonBorderWidth register change callbacks; setting BoundTo,
            // ColumnWidthChange, RowHeightChange or FontSizeChangeMode does not rebuild the grid.
            ShowBorderProperty = DependencyProperty.Register("ShowBorder", typeof(bool), typeof(StaticTable), new PropertyMetadata(ShowBorderPropertyChanged));
            ColumnWidthChangeProperty = DependencyProperty.Register("ColumnWidthChange", typeof(bool), typeof(StaticTable), null);
            RowHeightChangeProperty = DependencyProperty.Register("RowHeightChange", typeof(bool), typeof(StaticTable), null);
            FontSizeChangeModeProperty = DependencyProperty.Register("FontSizeChangeMode", typeof(FontSizeChangeMode), typeof(StaticTable), null);
            CommonBorderWidthProperty = DependencyProperty.Register("CommonBorderWidth", typeof(double), typeof(StaticTable), new PropertyMetadata(CommonBorderWidthChanged));
            DefaultStyleKeyProperty.OverrideMetadata(typeof(StaticTable), new FrameworkPropertyMetadata(typeof(StaticTable)));
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        readonly StaticRowCollection _rows = new StaticRowCollection();
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        readonly StaticColumnCollection _columns = new StaticColumnCollection();
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        readonly StaticCellCollection _cells = new StaticCellCollection();

        public StaticTable()
        {
            // Until the template is applied the grid lookup finds nothing and
            // UpdateControlTemplate does nothing, so this Loaded handler performs the first real
            // build.
            this.Loaded += new RoutedEventHandler(StaticTable_Loaded);
            // The collections are created with the instance and never replaced, so subscribing
            // once here catches every later change to them.
            _rows.GeometryChanged += new EventHandler(GeometryChanged);
            _columns.GeometryChanged += new EventHandler(GeometryChanged);
            _cells.GeometryChanged += new EventHandler(GeometryChanged);
            // Setting ShowBorder to true inside this call already runs UpdateControlTemplate,
            // which returns early because no template is applied yet.
            SetDefaultValues();
        }

        private void SetDefaultValues()
        {
            this.Repeat = true;
            this.ShowBorder = true;

            this.WpfControlLocationArea = new WpfControlLocationArea();
            // Zero equals the double default, so this assignment raises no change callback.
            this.CommonBorderWidth = 0;
        }

        /// <summary>
        /// Every row, column or cell change rebuilds the whole grid; a batch of five edits rebuilds
        /// five times.
        /// </summary>
        void GeometryChanged(object sender, EventArgs e)
        {
            UpdateControlTemplate();
        }

        void StaticTable_Loaded(object sender, RoutedEventArgs e)
        {
            UpdateControlTemplate();
        }

        /// <summary>
        /// These getters always return the same instances; callers edit the contents rather than
        /// replace the lists.
        /// </summary>
        public StaticRowCollection Rows { get { return _rows; } }
        public StaticColumnCollection Columns { get { return _columns; } }
        public StaticCellCollection Cells { get { return _cells; } }

        public string BoundTo
        {
            get { return (String)GetValue(BoundToProperty); }
            set { SetValue(BoundToProperty, value); }
        }

        public bool ShowBorder
        {
            get { return (bool)GetValue(ShowBorderProperty); }
            set { SetValue(ShowBorderProperty, value); }
        }

        /// <summary>
        /// Rebuilds the grid so cell borders are added or dropped to match the new value.
        /// </summary>
        private static void ShowBorderPropertyChanged(DependencyObject dobject, DependencyPropertyChangedEventArgs args)
        {
            StaticTable table = dobject as StaticTable;
            if (table != null)
            {
                table.UpdateControlTemplate();
            }
        }

        public bool ColumnWidthChange
        {
            get { return (bool)GetValue(ColumnWidthChangeProperty); }
            set { SetValue(ColumnWidthChangeProperty, value); }
        }

        public bool RowHeightChange
        {
            get { return (bool)GetValue(RowHeightChangeProperty); }
            set { SetValue(RowHeightChangeProperty, value); }
        }

        public FontSizeChangeMode FontSizeChangeMode
        {
            get { return (FontSizeChangeMode)GetValue(FontSizeChangeModeProperty); }
            set { SetValue(FontSizeChangeModeProperty, value); }
        }

        /// <summary>
        /// Does nothing unless a template containing a Grid named theGrid is applied. Each call
        /// rebuilds definitions and children from scratch, so repeated calls produce the same
        /// layout.
        /// </summary>
        internal void UpdateControlTemplate()
        {
            if (Template != null)
            {
                Grid grid = Template.FindName("theGrid", this) as Grid;
                if (grid != null)
                {
                    // A logical child named commonBorder is removed explicitly before the full
                    // clear below.
                    DependencyObject commonBorder = LogicalTreeHelper.FindLogicalNode(grid, "commonBorder");
                    if (commonBorder != null)
                    {
                        grid.Children.Remove(commonBorder as UIElement);
                    }
                    grid.ColumnDefinitions.Clear();
                    // Clearing detaches the cells added on the previous pass, so adding them again
                    // further down does not fail on elements that already have a parent.
                    grid.Children.Clear();
                    if (Columns != null && Columns.Count > 0)
                    {
                        for (int i = 0; i < Columns.Count; i++)
                        {
                            StaticColumn col = Columns[i];
                            ColumnDefinition def = new ColumnDefinition();
                            // GridLength(double) gives a fixed pixel size, so a column width of 50
                            // makes a 50-unit grid column. FlexibleWidth is not consulted here.
                            def.Width = new System.Windows.GridLength(col.Width);
                            grid.ColumnDefinitions.Add(def);
                        }
                    }

                    grid.RowDefinitions.Clear();
                    if (Rows != null && Rows.Count > 0)
                    {
                        for (int i = 0; i < Rows.Count; i++)
                        {
                            StaticRow row = Rows[i];
                            RowDefinition def = new RowDefinition();
                            // Rows get fixed heights the same way; FlexibleHeight and
                            // RepeatRowOnAdditionalPage play no part in this layout.
                            def.Height = new System.Windows.GridLength(row.Height);
                            grid.RowDefinitions.Add(def);
                        }
                    }

                    for (int i = 0; i < Cells.Count; i++)
                    {
                        StaticTableCell cell = Cells[i];
                        // The cell's own Row and Column become Grid attached values; an index past
                        // the last definition lands in the last row or column, as Grid clamps it.
                        cell.SetValue(Grid.RowProperty, cell.Row);
                        cell.SetValue(Grid.ColumnProperty, cell.Column);
                        cell.SetValue(Grid.ColumnSpanProperty, cell.ColSpan);
                        cell.SetValue(Grid.RowSpanProperty, cell.RowSpan);

                        // Removes the border added on a previous pass, so borders do not pile up
                        // across rebuilds. The break matters because changing Children while the
                        // foreach keeps going would invalidate the enumerator.
                        foreach (UIElement el in cell.Children)
                        {
                            if (el.GetValue(FrameworkElement.NameProperty) as string == "theBorder")
                            {
                                cell.Children.Remove(el);
                                break;
                            }
                        }

                        // With ShowBorder off, the old border is already gone, so turning it off
                        // strips every cell border on this pass.
                        if (this.ShowBorder)
                        {
                            Border border = new Border();
                            border.Name = "theBorder";
                            border.BorderBrush = Brushes.Black;
                            // Thickness comes from each cell's own BorderWidth; CommonBorderWidth
                            // only triggers the rebuild and is not read here.
                            border.BorderThickness = new Thickness(cell.BorderWidth);

                            double width = 0;
                            double height = 0;

                            // Sums the widths of the spanned columns and stops at the table edge.
                            // With columns 40, 60 and 80, a cell at column 1 with ColSpan 3 gets
                            // 60 + 80 = 140, because column 3 does not exist. A negative start
                            // stops at once and leaves 0.
                            for (int col = cell.Column; col < cell.ColSpan + cell.Column; col++)
                            {
                                if (col < 0 || col >= this.Columns.Count)
                                {
                                    break;
                                }
                                width += this.Columns[col].Width;
                            }

                            // Heights are summed the same way. With rows 20 and 30, a cell at row
                            // 0 with RowSpan 2 gets a 50-unit border.
                            for (int row = cell.Row; row < cell.RowSpan + cell.Row; row++)
                            {
                                if (row < 0 || row >= this.Rows.Count)
                                {
                                    break;
                                }
                                height += this.Rows[row].Height;
                            }

                            border.Width = width;
                            border.Height = height;

                            border.SetValue(Grid.RowProperty, cell.Row);
                            border.SetValue(Grid.ColumnProperty, cell.Column);

                            cell.Children.Add(border);
                        }
                        // The cell is added only after its border is in place, whether or not a
                        // border was made.
                        grid.Children.Add(cell);
                    }
                }
            }
        }

        #region member accesors
        /// <summary>
        /// Same instance as Columns; PDF sizes come from each column's PrintableWidth.
        /// </summary>
        public StaticColumnCollection PrintableColumns { get { return _columns; } }

        /// <summary>
        /// Same instance as Rows; PDF sizes come from each row's PrintableHeight.
        /// </summary>
        public StaticRowCollection PrintableRows { get { return _rows; } }

        /// <summary>
        /// Matches only the cell whose start position equals the given row and column, and returns
        /// the first such cell or null. Positions covered by another cell's span do not match.
        /// </summary>
        public StaticTableCell GetCell(int row, int column)
        {
            for (int i = 0; i < this.Cells.Count; i++)
            {
                if ( this.Cells[i].Row == row && this.Cells[i].Column == column )
                {
                    return this.Cells[i];
                }
            }
            return null;
        }
        #endregion

        /// <summary>
        /// Write-only; it forwards the flag to ElementAlreadyProcessed.
        /// </summary>
        public virtual bool TableAlreadyProcessed
        {
            set
            {
                this.ElementAlreadyProcessed = value;
            }
        }

        public double CommonBorderWidth
        {
            get { return (double)GetValue(CommonBorderWidthProperty); }
            set { SetValue(CommonBorderWidthProperty, value); }
        }

        /// <summary>
        /// Triggers a rebuild even though the rebuild itself reads only each cell's BorderWidth.
        /// </summary>
        private static void CommonBorderWidthChanged(DependencyObject dobject, DependencyPropertyChangedEventArgs args)
        {
            StaticTable table = dobject as StaticTable;
            if (table != null)
            {
                table.UpdateControlTemplate();
            }
        }

        public double PrintableCommonBorderWidth
        {
            get
            {
                // Converted from CommonBorderWidth on every read.
                return LengthUnitHelper.WpfPixelsToPdfPixels(this.CommonBorderWidth);
            }
        }
    }
}
