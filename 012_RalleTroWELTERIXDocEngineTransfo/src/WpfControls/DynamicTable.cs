using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.WpfControls {
    /// <summary>
    /// A Wpf template control that implements a table with dynamic rows and static header/footer
    /// rows.
    /// </summary>
    /// <remarks>
    /// If DynamicTable is inside some container and has variable height (horizontal and (or)
    /// vertical alignment - stretch), then control template will be updated only on exact moment
    /// when exporting to PDF.
    /// It is a side effect that during "design" (with-out exporting to PDF) user see table only
    /// 1 wide and 1 heigh row, not normal size.
    /// </remarks>
    [ContentProperty("Cells")]
    public class DynamicTable : TableBase, IDynamicTable, IPrintableBindingInfo {
        /// <summary>
        /// Register the "BoundTo" <see cref="DependencyProperty"/>.
        /// </summary>
        public static readonly DependencyProperty BoundToProperty =
            DependencyProperty.Register("BoundTo", typeof(string), typeof(DynamicTable), null);

        /// <summary>
        /// Default value for the minimum row count property. Default value: 0.
        /// </summary>
        public const int DefaultMinimumDynamicRowCount = 0;

        /// <summary>
        /// Register the "MinimumDynamicRowCount" <see cref="DependencyProperty"/>.
        /// </summary>
        /// <remarks>
        /// For more details please see <see cref="MinimumDynamicRowCount"/>.
        /// </remarks>
        public static readonly DependencyProperty MinimumDynamicRowCountProperty =
            DependencyProperty.Register(
                "MinimumDynamicRowCount",
                typeof(int),
                typeof(DynamicTable),
                new PropertyMetadata(MinimumDynamicRowCountChanged));

        /// <summary>
        /// Register the "DefaultRowHeight" <see cref="DependencyProperty"/>.
        /// </summary>
        /// <remarks>
        /// For more details please see <see cref="DefaultRowHeight"/>.
        /// </remarks>
        public static readonly DependencyProperty DefaultRowHeightProperty =
            DependencyProperty.Register("DefaultRowHeight", typeof(double), typeof(DynamicTable), null);

        /// <summary>
        /// Register the "ShowBorder" <see cref="DependencyProperty"/>.
        /// </summary>
        public static readonly DependencyProperty ShowBorderProperty =
            DependencyProperty.Register("ShowBorder", typeof(bool), typeof(DynamicTable), null);

        /// <summary>
        /// Register the "AllowSeparateStaticRows" <see cref="DependencyProperty"/>.
        /// </summary>
        /// <remarks>
        /// For more details please see <see cref="AllowSeparateStaticRows"/>.
        /// </remarks>
        public static readonly DependencyProperty AllowSeparateStaticRowsProperty =
            DependencyProperty.Register("AllowSeparateStaticRows", typeof(bool), typeof(DynamicTable), null);

        /// <summary>
        /// Register the "FullExportOnFirstPage" <see cref="DependencyProperty"/>.
        /// </summary>
        /// <remarks>
        /// For more details please see <see cref="FullExportOnFirstPage"/>.
        /// </remarks>
        public static readonly DependencyProperty FullExportOnFirstPageProperty =
            DependencyProperty.Register("FullExportOnFirstPage", typeof(bool), typeof(DynamicTable), null);

        /// <summary>
        /// Register the "ColumnWidthChange" <see cref="DependencyProperty"/>.
        /// </summary>
        public static readonly DependencyProperty ColumnWidthChangeProperty =
            DependencyProperty.Register("ColumnWidthChange", typeof(bool), typeof(DynamicTable), null);

        /// <summary>
        /// Register the "RowHeightChange" <see cref="DependencyProperty"/>.
        /// </summary>
        public static readonly DependencyProperty RowHeightChangeProperty =
            DependencyProperty.Register("RowHeightChange", typeof(bool), typeof(DynamicTable), null);

        /// <summary>
        /// Register the "FontSizeChangeMode" <see cref="DependencyProperty"/>.
        /// </summary>
        public static readonly DependencyProperty FontSizeChangeModeProperty =
            DependencyProperty.Register("FontSizeChangeMode", typeof(FontSizeChangeMode), typeof(DynamicTable), null);

        /// <summary>
        /// Register the "HeaderFontSizeChange" <see cref="DependencyProperty"/>.
        /// </summary>
        public static readonly DependencyProperty HeaderFontSizeChangeProperty =
            DependencyProperty.Register("HeaderFontSizeChange", typeof(bool), typeof(DynamicTable), null);

        /// <summary>
        /// Register the "FooterFontSizeChange" <see cref="DependencyProperty"/>.
        /// </summary>
        public static readonly DependencyProperty FooterFontSizeChangeProperty =
            DependencyProperty.Register("FooterFontSizeChange", typeof(bool), typeof(DynamicTable), null);

        /// <summary>
        /// Register the "XLocationOnAdditionalPage" <see cref="DependencyProperty"/>.
        /// </summary>
        /// <remarks>
        /// For more details please see <see cref="XLocationOnAdditionalPage"/>.
        /// </remarks>
        public static readonly DependencyProperty XLocationOnAdditionalPageProperty =
            DependencyProperty.Register("XLocationOnAdditionalPage", typeof(Point?), typeof(DynamicTable), null);

        /// <summary>
        /// Register the "XSizeOnAdditionalPage" <see cref="DependencyProperty"/>.
        /// </summary>
        /// <remarks>
        /// For more details please see <see cref="XSizeOnAdditionalPage"/>.
        /// </remarks>
        public static readonly DependencyProperty XSizeOnAdditionalPageProperty =
            DependencyProperty.Register("XSizeOnAdditionalPage", typeof(Size?), typeof(DynamicTable), null);

        /// <summary>
        /// Register the "RepeatHeader" <see cref="DependencyProperty"/>.
        /// </summary>
        /// <remarks>
        /// For more details please see <see cref="RepeatHeader"/>.
        /// </remarks>
        public static readonly DependencyProperty RepeatHeaderProperty =
            DependencyProperty.Register("RepeatHeader", typeof(bool), typeof(DynamicTable), null);

        /// <summary>
        /// Register the "CommonBorderWidth" <see cref="DependencyProperty"/>.
        /// </summary>
        /// <remarks>
        /// For more details please see <see cref="CommonBorderWidth"/>.
        /// </remarks>
        public static readonly DependencyProperty CommonBorderWidthProperty =
            DependencyProperty.Register("CommonBorderWidth", typeof(double), typeof(DynamicTable), null);

        /// <summary>
        /// Initializes static members of the <see cref="DynamicTable"/> class.
        /// </summary>
        static DynamicTable() {
            // Without this override the control would keep the base type's default style, so the
            // template that holds "theGrid" would never be applied and UpdateControlTemplate would
            // find nothing to fill.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(DynamicTable), new FrameworkPropertyMetadata(typeof(DynamicTable)));
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        private readonly DynamicColumnCollection _columns = new DynamicColumnCollection();

        /// <summary>
        /// Every collection that affects the grid layout is hooked here, so adding, removing or
        /// moving a cell or row rebuilds the template grid. The column, cell, header-cell and
        /// footer-cell collections are owned for the control's lifetime, so the handlers are never
        /// detached.
        /// </summary>
        public DynamicTable() {
            Loaded += DynamicTable_Loaded;
            _columns.GeometryChanged += GeometryChanged;
            _cells.GeometryChanged += GeometryChanged;
            _headerCells.GeometryChanged += GeometryChanged;
            _footerCells.GeometryChanged += GeometryChanged;
            _headerRows.GeometryChanged += GeometryChanged;
            _footerRows.GeometryChanged += GeometryChanged;

            // Defaults are written as local values rather than through property metadata, so they
            // take precedence over style setters while still being overridable from XAML.
            SetDefaultValues();
        }

        /// <summary>
        /// DefaultRowHeight is one unit of the printable length notation converted to WPF pixels,
        /// and it is the design-time dynamic row height whenever XSize is not set.
        /// </summary>
        private void SetDefaultValues() {
            MinimumDynamicRowCount = DefaultMinimumDynamicRowCount;
            Repeat = true;
            ShowBorder = true;
            ColumnWidthChange = true;
            RowHeightChange = true;
            HeaderFontSizeChange = true;
            FooterFontSizeChange = true;
            DefaultRowHeight = LengthUnitHelper.StringToWpfPixels("1");
            CommonBorderWidth = 0;
            WpfControlLocationArea = new WpfControlLocationArea();
            AllowSeparateStaticRows = false;
            FullExportOnFirstPage = false;
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        private readonly DynamicTableCellCollection _cells = new DynamicTableCellCollection();

        /// <summary>
        /// The template is only available once the control is loaded, so the first grid build
        /// happens here. Geometry changes that arrive before a template exists are ignored.
        /// </summary>
        void DynamicTable_Loaded(object sender, RoutedEventArgs e) {
            UpdateControlTemplate();
        }

        void GeometryChanged(object sender, EventArgs e) {
            UpdateControlTemplate();
        }

        /// <summary>
        /// This rebuilds the design-time grid from scratch. Header rows come first, then a single
        /// row that stands for all dynamic rows, then the footer rows, with one grid column per
        /// DynamicColumn. It does nothing if there is no template or the template has no Grid named
        /// "theGrid".
        /// </summary>
        void UpdateControlTemplate() {
            if (Template != null) {
                Grid grid = Template.FindName("theGrid", this) as Grid;
                if (grid != null) {

                    // Delete all children, etc, for designer reload
                    grid.ColumnDefinitions.Clear();
                    // The definitions and children are cleared before anything is added. Otherwise
                    // a rebuild would append duplicate rows, and re-adding a cell that is still a
                    // grid child would fail because an element can have only one logical parent.
                    grid.RowDefinitions.Clear();
                    grid.Children.Clear();

                    // if no columns were set up just return a grid so that the designer has something to show.
                    if (Columns == null || Columns.Count <= 0) {
                        // With no columns the grid is left empty but present, so the designer
                        // still has something to render.
                        return;
                    }

                    // Header rows
                    foreach (StaticRow headerRow in HeaderRows) {
                        RowDefinition wpfRowDefinition = new RowDefinition();
                        wpfRowDefinition.Height = new GridLength(headerRow.Height);
                        grid.RowDefinitions.Add(wpfRowDefinition);
                    }

                    // Dynamic rows
                    RowDefinition dynamicRowDefinition = new RowDefinition();
                    // All bound data rows are represented by this one grid row. Its height is
                    // whatever XSize leaves after the static rows, or DefaultRowHeight when no
                    // size is set.
                    dynamicRowDefinition.Height = new GridLength(CalculateDynamicRowHeightForDesignTime());
                    grid.RowDefinitions.Add(dynamicRowDefinition);

                    // Footer rows
                    foreach (StaticRow footerRow in FooterRows) {
                        RowDefinition wpfRowDefinition = new RowDefinition();
                        wpfRowDefinition.Height = new GridLength(footerRow.Height);
                        grid.RowDefinitions.Add(wpfRowDefinition);
                    }

                    // Each column
                    for (int column = 0; column < Columns.Count; column++) {
                        DynamicColumn wpfColumn = Columns[column];
                        ColumnDefinition wpfColumnDefinition = new ColumnDefinition();
                        wpfColumnDefinition.Width = new GridLength(wpfColumn.Width);
                        grid.ColumnDefinitions.Add(wpfColumnDefinition);
                    }

                    // The dynamic row sits right after the header rows. For example, with two
                    // header rows it is grid row 2, and the footer rows start at grid row 3.
                    int dynamicRowIndex = HeaderRowCount;

                    // Each column
                    for (int column = 0; column < Columns.Count; column++) {
                        // Each header row
                        for (int headerRow = 0; headerRow < HeaderRowCount; headerRow++) {
                            // Positions without a header cell are left empty. When two cells share
                            // a position, only the first one in the collection is placed.
                            StaticTableCell headerCell = GetHeaderCell(headerRow, column);
                            if (headerCell != null) {
                                headerCell.SetValue(Grid.RowProperty, headerRow);
                                headerCell.SetValue(Grid.ColumnProperty, column);
                                grid.Children.Add(headerCell);
                            }
                        }

                        DynamicTableCell cell = GetCell(column);
                        if (cell != null) {
                            // At most one dynamic cell is shown per column, the first one whose
                            // Column matches. Cells whose Column is still the default -1 are never
                            // placed.
                            cell.SetValue(Grid.RowProperty, dynamicRowIndex);
                            cell.SetValue(Grid.ColumnProperty, column);
                            grid.Children.Add(cell);
                        }

                        for (int footerRow = 0; footerRow < FooterRowCount; footerRow++) {
                            StaticTableCell footerCell = GetFooterCell(footerRow, column);
                            if (footerCell != null) {
                                // Footer rows are offset past the header rows and the single
                                // dynamic row.
                                footerCell.SetValue(Grid.RowProperty, footerRow + dynamicRowIndex + 1);
                                footerCell.SetValue(Grid.ColumnProperty, column);
                                grid.Children.Add(footerCell);
                            }
                        }
                    }

                }
            }
        }

        /// <summary>
        /// The result never goes negative, because a negative GridLength would throw. For example,
        /// with an XSize height of 100, header rows of 20 and 15, and a footer of 10, the dynamic
        /// row gets 55. If the static rows exceed the size, it gets 0.
        /// </summary>
        double CalculateDynamicRowHeightForDesignTime() {
            if (XSize == null) {
                return DefaultRowHeight;
            }

            double height = XSize.Value.Height;

            foreach (StaticRow headerRow in HeaderRows) {
                height -= headerRow.Height;
            }

            foreach (StaticRow footerRow in FooterRows) {
                height -= footerRow.Height;
            }

            if (height < 0) {
                return 0;
            }
            else {
                return height;
            }
        }

        ///<summary>
        /// The input binding.
        ///</summary>
        public string BoundTo {
            get {
                return (string)GetValue(BoundToProperty);
            }
            set {
                SetValue(BoundToProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the minimum row count.
        /// </summary>
        public int MinimumDynamicRowCount {
            get {
                return (int)GetValue(MinimumDynamicRowCountProperty);
            }

            set {
                SetValue(MinimumDynamicRowCountProperty, value);
            }
        }

        /// <summary>
        /// Changing the minimum row count rebuilds the design-time grid, although the grid layout
        /// itself does not read the count.
        /// </summary>
        static void MinimumDynamicRowCountChanged(DependencyObject dobject, DependencyPropertyChangedEventArgs args) {
            DynamicTable dynamicTable = dobject as DynamicTable;

            if (dynamicTable != null) {
                dynamicTable.UpdateControlTemplate();
            }
        }

        /// <summary>
        /// Gets collection of columns.
        /// </summary>
        public DynamicColumnCollection Columns {
            get {
                return _columns;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        private readonly StaticCellCollection _headerCells = new StaticCellCollection();

        /// <summary>
        /// Gets collection of dynamic cells.
        /// </summary>
        public DynamicTableCellCollection Cells {
            get {
                return _cells;
            }
        }

        /// <summary>
        /// Gets collection of header cells.
        /// </summary>
        public StaticCellCollection HeaderCells {
            get {
                return _headerCells;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        private readonly StaticCellCollection _footerCells = new StaticCellCollection();

        /// <summary>
        /// Gets collection of footer cells.
        /// </summary>
        public StaticCellCollection FooterCells {
            get {
                return _footerCells;
            }
        }

        /// <summary>
        /// Gets collection of columns.
        /// </summary>
        public DynamicColumnCollection PrintableColumns {
            // Reading this property adds five 50-pixel columns to the real Columns collection when
            // it is empty. This raises GeometryChanged, and the columns persist afterwards, so
            // even a read changes the table.
            get {
                // this is a hack to circumvent changing the whole column information for this component.
                // If the result is the empty list we provide some default columns with 50px width
                // the most components just need some dumm predefined columns to create anything at
                // all.

                if (_columns.Count == 0) {
                    // 5 default columns
                    for (int i = 0; i < 5; i++) {
                        DynamicColumn dynCol = new DynamicColumn();
                        dynCol.Width = 50.0;
                        _columns.Add(dynCol);
                    }
                }
                return _columns;
            }
        }

        /// <summary>
        /// Gets or sets default height in WPF pixels. This height defines height of dynamic rows if actually data in table are empty.
        /// </summary>
        /// <remarks>
        /// WPF pixel height.
        /// </remarks>
        [Localizability(LocalizationCategory.None, Readability = Readability.Unreadable)]
        [TypeConverter(typeof(PrintableLengthConverter))]
        public double DefaultRowHeight {
            get {
                return (double)GetValue(DefaultRowHeightProperty);
            }

            set {
                SetValue(DefaultRowHeightProperty, value);
            }
        }


        /// <summary>
        /// Gets the default height of the printable.
        /// </summary>
        /// <remarks>
        /// PDF pixel height for default row height 
        /// </remarks>
        public double PrintableDefaultRowHeight {
            get {
                // The value is converted from WPF pixels to PDF units for the export code.
                return LengthUnitHelper.WpfPixelsToPdfPixels(DefaultRowHeight);
            }
        }

        /// <summary>
        /// Gets or sets whether or not to show table border
        /// </summary>
        /// <remarks>
        /// Border shows not only outer border, but also borders of cells inside of table.
        /// </remarks>
        public bool ShowBorder {
            get {
                return (bool)GetValue(ShowBorderProperty);
            }

            set {
                SetValue(ShowBorderProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets whether or not static rows (header and footer) should be repeated on next page.
        /// 
        /// </summary>
        /// <remarks>Default value is false. User must set up explicitly this value in XAML.</remarks>
        public bool AllowSeparateStaticRows {
            get {
                return (bool)GetValue(AllowSeparateStaticRowsProperty);
            }

            set {
                SetValue(AllowSeparateStaticRowsProperty, value);
            }
        }

        public bool FullExportOnFirstPage {
            get {
                return (bool)GetValue(FullExportOnFirstPageProperty);
            }

            set {
                SetValue(FullExportOnFirstPageProperty, value);
            }
        }

        public bool ColumnWidthChange {
            get {
                return (bool)GetValue(ColumnWidthChangeProperty);
            }

            set {
                SetValue(ColumnWidthChangeProperty, value);
            }
        }

        public bool RowHeightChange {
            get {
                return (bool)GetValue(RowHeightChangeProperty);
            }

            set {
                SetValue(RowHeightChangeProperty, value);
            }
        }

        public FontSizeChangeMode FontSizeChangeMode {
            get {
                return (FontSizeChangeMode)GetValue(FontSizeChangeModeProperty);
            }

            set {
                SetValue(FontSizeChangeModeProperty, value);
            }
        }

        public bool HeaderFontSizeChange {
            get {
                return (bool)GetValue(HeaderFontSizeChangeProperty);
            }

            set {
                SetValue(HeaderFontSizeChangeProperty, value);
            }
        }

        public bool FooterFontSizeChange {
            get {
                return (bool)GetValue(FooterFontSizeChangeProperty);
            }

            set {
                SetValue(FooterFontSizeChangeProperty, value);
            }
        }

        /// <summary>
        /// Gets the <see cref="DynamicTableCell"/> in the specified column.
        /// Returns null if there is no cell in this column.
        /// </summary>
        /// <param name="column">Index of the column.</param>
        /// <returns>The <see cref="DynamicTableCell"/> at the given index.</returns>
        public DynamicTableCell GetCell(int column) {
            for (int i = 0; i < Cells.Count; i++) {
                if (Cells[i].Column == column) {
                    return Cells[i];
                }
            }

            return null;
        }

        /// <summary>
        /// Gets the number of header rows.
        /// </summary>
        public int HeaderRowCount {
            // The count comes from the highest Row index among the header cells rather than from
            // HeaderRows. For example, cells in rows 0 and 2 give 3, and with no cells the count
            // is 0. It can therefore differ from HeaderRows.Count.
            get {
                int maxRow = -1;
                foreach (StaticTableCell headerCell in _headerCells) {
                    if (headerCell.Row > maxRow) {
                        maxRow = headerCell.Row;
                    }
                }

                if (maxRow == -1) {
                    return 0;
                }
                else {
                    return maxRow + 1;
                }
            }
        }

        /// <summary>
        /// Gets the number of footer rows.
        /// </summary>
        public int FooterRowCount {
            // This follows the same rule as HeaderRowCount, applied to the footer cells.
            get {
                int maxRow = -1;
                foreach (StaticTableCell footerCell in _footerCells) {
                    if (footerCell.Row > maxRow) {
                        maxRow = footerCell.Row;
                    }
                }

                if (maxRow == -1) {
                    return 0;
                }
                else {
                    return maxRow + 1;
                }
            }
        }

        /// <summary>
        /// Gets the height of the printable header.
        /// </summary>
        public double PrintableHeaderHeight {
            get {
                return GetStaticRowCollectionHeight(_headerRows);
            }
        }

        /// <summary>
        /// Only rows marked to repeat on continuation pages are summed, and the result is in PDF
        /// units.
        /// </summary>
        public double PrintableHeaderHeightOnAdditionalPage {
            get {
                return GetStaticRowCollectionHeightOnAdditionalPage(_headerRows);
            }
        }

        /// <summary>
        /// Gets the height of the printable footer.
        /// </summary>
        public double PrintableFooterHeight {
            get {
                return GetStaticRowCollectionHeight(_footerRows);
            }
        }

        /// <summary>
        /// Calculates height of StaticRowCollection which can be repeated on additional page.
        /// </summary>
        /// <param name="rows">StaticRowCollection instance.</param>
        /// <returns>Height of the StaticRowCollection.</returns>
        private double GetStaticRowCollectionHeightOnAdditionalPage(StaticRowCollection rows) {
            // Only rows with RepeatRowOnAdditionalPage set count toward the total. When nothing is
            // counted, 0 is returned without conversion.
            double headerHeight = 0.0;
            if (rows == null) {
                return 0.0;
            }

            foreach (StaticRow staticRow in rows) {
                if (staticRow.RepeatRowOnAdditionalPage == true) {
                    headerHeight += staticRow.Height;
                }
            }

            // Conversion is skipped for a zero total, and the result is still 0.
            if (headerHeight != 0) {
                return LengthUnitHelper.WpfPixelsToPdfPixels(headerHeight);
            }

            return headerHeight;
        }

        /// <summary>
        /// Calculates height of StaticRowCollection.
        /// </summary>
        /// <param name="rows">StaticRowCollection instance.</param>
        /// <returns>Height of the StaticRowCollection.</returns>
        private double GetStaticRowCollectionHeight(StaticRowCollection rows) {
            // This is the sum of all row heights, converted from WPF pixels to PDF units. It is 0
            // for a null or empty collection.
            double headerHeight = 0.0;
            if (rows == null) {
                return 0.0;
            }

            foreach (StaticRow staticRow in rows) {
                headerHeight += staticRow.Height;
            }

            if (headerHeight != 0) {
                return LengthUnitHelper.WpfPixelsToPdfPixels(headerHeight);
            }

            return headerHeight;
        }

        /// <summary>
        /// Gets header cell or null if there is no header cell at the given location.
        /// </summary>
        /// <param name="row">The row index of the cell.</param>
        /// <param name="column">The column index of the cell.</param>
        /// <returns>The <see cref="StaticTableCell"/> at the given index or null.</returns>
        public StaticTableCell GetHeaderCell(int row, int column) {
            foreach (StaticTableCell cell in _headerCells) {
                if (cell.Row == row && cell.Column == column) {
                    return cell;
                }
            }

            return null;
        }

        /// <summary>
        /// Gets footer cell or null if there is no footer cell at the given location.
        /// </summary>
        /// <param name="row">The row index of the cell.</param>
        /// <param name="column">The column index of the cell.</param>
        /// <returns>The <see cref="StaticTableCell"/> at the given index or null.</returns>
        public StaticTableCell GetFooterCell(int row, int column) {
            foreach (StaticTableCell cell in _footerCells) {
                if (cell.Row == row && cell.Column == column) {
                    return cell;
                }
            }

            return null;
        }

        /// <summary>
        /// Used to acces static-XSize/XSizeOnAdditionalPageProperty in tranformationciode to get
        /// a converted size in pdf pixel of XSizeOnAdditionalPageProperty.
        /// </summary>
        public Size PrintableSizeOnAdditionalPage {
            get {
                // When no continuation-page size is set, the result is an empty size rather than
                // XSize, so callers have to treat 0 by 0 as "not set".
                if (XSizeOnAdditionalPage != null) {
                    return (LengthUnitHelper.WpfPixelsToPdfPixels(XSizeOnAdditionalPage.Value));
                }
                else {
                    return new Size(0, 0);
                }
            }
        }

        /// <summary>
        /// Used to acces static-XSLocation/XLocationOnAdditionalPage in transformationcode to get
        /// a converted location in pdf pixel of XLocationOnAdditionalPage.
        /// </summary>
        public Point PrintableLocationOnAdditionalPage {
            get {
                // When no continuation-page location is set, the result is the origin, which
                // cannot be told apart from an explicit location of 0,0.
                if (XLocationOnAdditionalPage != null) {
                    return (LengthUnitHelper.WpfPixelsToPdfPixels(XLocationOnAdditionalPage.Value));
                }
                else {
                    return new Point(0, 0);
                }
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        private readonly StaticRowCollection _headerRows = new StaticRowCollection();

        /// <summary>
        /// Gets collection of static header rows.
        /// </summary>
        public StaticRowCollection HeaderRows {
            get {
                return _headerRows;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        private readonly StaticRowCollection _footerRows = new StaticRowCollection();

        /// <summary>
        /// Gets collection of static footer rows.
        /// </summary>
        public StaticRowCollection FooterRows {
            get {
                return _footerRows;
            }
        }

        /// <summary>
        /// Gets or sets Point of top-left corner for additional page of table, e.g.
        /// how table must move to free place on certain page.
        /// </summary>
        /// <remarks>WPF pixels (left top corner of wysiwyg source).</remarks>
        [TypeConverter(typeof(PrintablePointConverter))]
        public Point? XLocationOnAdditionalPage {
            get {
                return (Point?)GetValue(XLocationOnAdditionalPageProperty);
            }

            set {
                SetValue(XLocationOnAdditionalPageProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets size of table on additional page.
        /// </summary>
        /// <remarks>WPF pixels (X-width and Y-Height of wysiwyg source).</remarks>
        [TypeConverter(typeof(PrintableSizeConverter))]
        public Size? XSizeOnAdditionalPage {
            get {
                return (Size?)GetValue(XSizeOnAdditionalPageProperty);
            }

            set {
                SetValue(XSizeOnAdditionalPageProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets size of whole table.
        /// </summary>
        /// <remarks>WPF pixels (X-width and Y-Height of wysiwyg source).</remarks>
        [TypeConverter(typeof(PrintableSizeConverter))]
        public Size? XSize {
            get {
                // The XSize property registered on DocEnginePrintableWpfControl is reused, so this
                // value is shared under the same key as other printable controls.
                return (Size?)GetValue(DocEnginePrintableWpfControl.XSizeProperty);
            }

            set {
                SetValue(DocEnginePrintableWpfControl.XSizeProperty, value);
            }
        }

        /// <summary>
        /// Whether or not table header must be repeated.
        /// </summary>
        /// <remarks>
        /// This is used if saving wysiwyg as XPS file.
        /// It is also used if saving wysiwyg as PDF.
        /// </remarks>
        public bool RepeatHeader {
            get {
                return (bool)GetValue(RepeatHeaderProperty);
            }

            set {
                SetValue(RepeatHeaderProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets width of common border of table.
        /// </summary>
        /// <remarks>WPF pixels (common border location of wysiwyg source).</remarks>
        public double CommonBorderWidth {
            get {
                return (double)GetValue(CommonBorderWidthProperty);
            }

            set {
                SetValue(CommonBorderWidthProperty, value);
            }
        }

        /// <summary>
        /// Gets the converted size of CommonBorderWidth in pdf pixel.
        /// </summary>
        public double PrintableCommonBorderWidth {
            get {
                return LengthUnitHelper.WpfPixelsToPdfPixels(CommonBorderWidth);
            }
        }

        public static readonly DependencyProperty AdditionalTablesToRightProperty =
            DependencyProperty.Register("AdditionalTablesToRight", typeof(int), typeof(DynamicTable), null);

        public static readonly DependencyProperty AdditionalTablesToRightIndentProperty =
            DependencyProperty.Register("AdditionalTablesToRightIndent", typeof(Size), typeof(DynamicTable), null);

        /// <summary>
        /// Gets or sets how many copies of the table are placed to its right.
        /// </summary>
        public int AdditionalTablesToRight {
            get {
                return (int)GetValue(AdditionalTablesToRightProperty);
            }

            set {
                SetValue(AdditionalTablesToRightProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the indent between the table and each copy to its right.
        /// </summary>
        /// <remarks>WPF pixels.</remarks>
        [TypeConverter(typeof(PrintableSizeConverter))]
        public Size AdditionalTablesToRightIndent {
            get {
                return (Size)GetValue(AdditionalTablesToRightIndentProperty);
            }

            set {
                SetValue(AdditionalTablesToRightIndentProperty, value);
            }
        }

        /// <summary>
        /// Gets AdditionalTablesToRightIndent in pdf pixel.
        /// </summary>
        public Size PrintableAdditionalTablesToRightIndent {
            get {
                return LengthUnitHelper.WpfPixelsToPdfPixels(AdditionalTablesToRightIndent);
            }
        }

        private readonly DynamicTableMinRowCountCollection _minRowCount = new DynamicTableMinRowCountCollection();

        /// <summary>
        /// Gets the minimum dynamic row counts by nesting level.
        /// </summary>
        public DynamicTableMinRowCountCollection MinRowCount {
            get {
                return _minRowCount;
            }
        }
    }
}
