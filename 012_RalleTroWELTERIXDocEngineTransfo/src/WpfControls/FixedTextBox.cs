/*
 * Draws a printable grid of fixed-size character cells, RowCount by ColumnCount, on the Canvas
 * named "theCanvas" in its control template. Every dependency property has a change callback that
 * calls UpdateControlTemplate, which clears the canvas and rebuilds every cell from the current
 * values. The Loaded handler runs the same rebuild once the template exists, because rebuilds
 * requested before a template is applied return without drawing anything. The Printable* getters
 * convert the WPF-pixel geometry into PDF units through LengthUnitHelper.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.WpfControls
{
    public class FixedTextBox : DocEnginePrintableWpfControl, IPrintableBindingInfo, IFixedWpfControlInfo
    {
        /// <summary>
        /// These defaults are applied by SetDefaultValues, and lengths are WPF device-independent
        /// pixels (96 per inch). With one row, 30 columns, 2 px gaps and the default cell, the grid
        /// is 30 × 18.8976383 + 29 × 2 ≈ 624.9 px wide.
        /// </summary>
        public static readonly int DefaultRowCount = 1;
        public static readonly int DefaultColumnCount = 30;
        public static readonly double DefaultHorizontalCellGap = 2;
        public static readonly double DefaultVerticalCellGap = 2;
        public static readonly AlignmentType DefaultTextAlignment = AlignmentType.Left;
        /// <summary>
        /// A space, so new cells show a blank character. Setting DefaultCellCharacter to '\0'
        /// instead leaves the cell's TextBlock with no text at all.
        /// </summary>
        public static readonly char DefaultDefaultCellCharacter = ' ';
        /// <summary>
        /// About 5 mm per side at the 96/25.4 px-per-mm ratio that LengthUnitHelper uses. It is
        /// also the fallback whenever CellSize is null.
        /// </summary>
        public static readonly Size DefaultCellSize = new Size(18.8976383, 18.8976383);

        /// <summary>
        /// Each property here uses PropertyMetadata with only a callback, so its registered default
        /// is null or zero until SetDefaultValues overwrites it. WPF calls a callback only when the
        /// stored value actually changes.
        /// </summary>
        public static readonly DependencyProperty BoundToProperty =
            DependencyProperty.Register("BoundTo", typeof(string), typeof(FixedTextBox),
            new PropertyMetadata(OnBoundToPropertyCanged));

        public static readonly DependencyProperty RowCountProperty =
            DependencyProperty.Register("RowCount", typeof(int), typeof(FixedTextBox),
            new PropertyMetadata(OnRowCountPropertyCanged));

        public static readonly DependencyProperty ColumnCountProperty =
            DependencyProperty.Register("ColumnCount", typeof(int), typeof(FixedTextBox),
            new PropertyMetadata(OnColumnCountPropertyCanged));

        /// <summary>
        /// Nullable so that null can mean "use DefaultCellSize"; both UpdateControlTemplate and
        /// PrintableCellSize fall back to it.
        /// </summary>
        public static readonly DependencyProperty CellSizeProperty =
            DependencyProperty.Register("CellSize", typeof(Size?), typeof(FixedTextBox),
            new PropertyMetadata(OnCellSizePropertyCanged));

        public static readonly DependencyProperty HorizontalCellGapProperty =
            DependencyProperty.Register("HorizontalCellGap", typeof(double), typeof(FixedTextBox),
            new PropertyMetadata(OnHorizontalCellGapPropertyCanged));

        public static readonly DependencyProperty VerticalCellGapProperty =
            DependencyProperty.Register("VerticalCellGap", typeof(double), typeof(FixedTextBox),
            new PropertyMetadata(OnVerticalCellGapPropertyCanged));

        public static readonly DependencyProperty TextAlignmentProperty =
            DependencyProperty.Register("TextAlignment", typeof(AlignmentType), typeof(FixedTextBox),
            new PropertyMetadata(OnTextAlignmentPropertyCanged));

        public static readonly DependencyProperty DefaultCellCharacterProperty =
            DependencyProperty.Register("DefaultCellCharacter", typeof(char), typeof(FixedTextBox),
            new PropertyMetadata(OnDefaultCellCharacterPropertyCanged));

        public static readonly DependencyProperty BorderWidthProperty =
            DependencyProperty.Register("BorderWidth", typeof(double), typeof(FixedTextBox),
            new PropertyMetadata(OnBorderWidthPropertyCanged));

        /// <summary>
        /// Keys the default style on this type so WPF applies the style defined for FixedTextBox.
        /// Its template must contain a Canvas named "theCanvas" for any cells to appear.
        /// </summary>
        static FixedTextBox()
        {
            FixedTextBox.DefaultStyleKeyProperty.OverrideMetadata(typeof(FixedTextBox),
                new FrameworkPropertyMetadata(typeof(FixedTextBox)));
        }

        public FixedTextBox()
        {
            // Each assignment in SetDefaultValues changes a property away from its registered
            // default and so requests a rebuild. While no template is applied those rebuilds
            // return early, so the Loaded subscription provides the first real build.
            SetDefaultValues();
            Loaded += new RoutedEventHandler(FixedTextBox_Loaded);
        }

        private void SetDefaultValues()
        {
            RowCount = DefaultRowCount;
            ColumnCount = DefaultColumnCount;
            CellSize = DefaultCellSize;
            HorizontalCellGap = DefaultHorizontalCellGap;
            VerticalCellGap = DefaultVerticalCellGap;
            TextAlignment = DefaultTextAlignment;
            DefaultCellCharacter = DefaultDefaultCellCharacter;
            // Repeat and WpfControlLocationArea belong to the base control. Each instance gets its
            // own new WpfControlLocationArea object.
            Repeat = true;
            WpfControlLocationArea = new WpfControlLocationArea();
            // BorderWidth has no Default* field. The value 1 px becomes 0.75 in
            // PrintableBorderWidth.
            BorderWidth = 1;
        }

        private void FixedTextBox_Loaded(object sender, RoutedEventArgs e)
        {
            UpdateControlTemplate();
        }

        /// <summary>
        /// Does nothing when no template is applied or when the template has no Canvas named
        /// "theCanvas". Otherwise it discards all existing cells and adds RowCount × ColumnCount
        /// bordered TextBlocks. Every property change rebuilds from scratch, so setting several
        /// properties in a row builds the grid several times. A count of zero or less yields an
        /// empty canvas.
        /// </summary>
        private void UpdateControlTemplate()
        {
            if (Template != null)
            {
                Canvas theCanvas = Template.FindName("theCanvas", this) as Canvas;
                if (theCanvas != null)
                {
                    // Clearing first keeps old cells from piling up. Without it, each property
                    // change would add a new grid on top of the previous one.
                    theCanvas.Children.Clear();
                    
                    double cellWidth;
                    double cellHeight;
                    // A null CellSize falls back to the default square cell rather than producing
                    // a zero-size grid.
                    if (!CellSize.HasValue)
                    {
                        cellWidth = DefaultCellSize.Width;
                        cellHeight = DefaultCellSize.Height;
                    }
                    else
                    {
                        cellWidth = CellSize.Value.Width;
                        cellHeight = CellSize.Value.Height;
                    }
                    double hGap = HorizontalCellGap;
                    double vGap = VerticalCellGap;
                    // Rows run downward (i sets Top) and columns run across (j sets Left), with a
                    // pitch of cell size plus gap. With the defaults, column 2 starts at
                    // (18.8976383 + 2) × 2 ≈ 41.8 px and ends at ≈ 60.7 px.
                    for (int i = 0; i < RowCount; i++)
                    {
                        for (int j = 0; j < ColumnCount; j++)
                        {
                            TextBlock tb = new TextBlock();
                            // '\0' means "no placeholder": the TextBlock keeps empty text instead
                            // of showing a NUL character.
                            if (DefaultCellCharacter != '\0')
                            {
                                tb.Text = new string(new char[] { DefaultCellCharacter });
                            }
                            // Characters are centred horizontally in each cell.
                            tb.TextAlignment = System.Windows.TextAlignment.Center;

                            Border border = new Border();
                            border.BorderBrush = Brushes.Black;
                            // The border is drawn inside the cell's fixed Width and Height, so a
                            // thicker border shrinks the text area rather than enlarging the cell.
                            // The gap keeps the borders of neighbouring cells apart unless it is
                            // 0.
                            border.BorderThickness = new Thickness(BorderWidth);
                            border.Child = tb;
                            border.Width = cellWidth;
                            border.Height = cellHeight;
                            // Canvas gives Left and Top precedence over Right and Bottom, so the
                            // position comes from Left and Top and the size from Width and Height.
                            // The Right and Bottom values restate the same cell edges.
                            border.SetValue(Canvas.LeftProperty, (cellWidth + hGap) * j);
                            border.SetValue(Canvas.TopProperty, (cellHeight + vGap) * i);
                            border.SetValue(Canvas.RightProperty, (cellWidth + hGap) * j + cellWidth);
                            border.SetValue(Canvas.BottomProperty, (cellHeight + vGap) * i + cellHeight);
                            theCanvas.Children.Add(border);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Changing the binding path also triggers a rebuild, although the cells are built only
        /// from the layout properties and DefaultCellCharacter.
        /// </summary>
        public string BoundTo
        {
            get
            {
                return (string)GetValue(BoundToProperty);
            }
            set
            {
                SetValue(BoundToProperty, value);
            }
        }

        /// <summary>
        /// All change callbacks in this class follow this shape. The 'as' cast with its null check
        /// makes the callback ignore any object that is not a FixedTextBox.
        /// </summary>
        private static void OnBoundToPropertyCanged(DependencyObject dobject,
            DependencyPropertyChangedEventArgs args)
        {
            FixedTextBox tb = dobject as FixedTextBox;
            if (tb != null)
            {
                tb.UpdateControlTemplate();
            }
        }

        public int RowCount
        {
            get
            {
                return (int)GetValue(RowCountProperty);
            }
            set
            {
                SetValue(RowCountProperty, value);
            }
        }

        private static void OnRowCountPropertyCanged(DependencyObject dobject,
            DependencyPropertyChangedEventArgs args)
        {
            FixedTextBox tb = dobject as FixedTextBox;
            if (tb != null)
            {
                tb.UpdateControlTemplate();
            }
        }

        public int ColumnCount
        {
            get
            {
                return (int)GetValue(ColumnCountProperty);
            }
            set
            {
                SetValue(ColumnCountProperty, value);
            }
        }

        private static void OnColumnCountPropertyCanged(DependencyObject dobject,
            DependencyPropertyChangedEventArgs args)
        {
            FixedTextBox tb = dobject as FixedTextBox;
            if (tb != null)
            {
                tb.UpdateControlTemplate();
            }
        }

        [TypeConverter(typeof(PrintableSizeConverter))]
        [Localizability(LocalizationCategory.None, Readability = Readability.Unreadable)]
        public Size? CellSize
        {
            get
            {
                return (Size?)GetValue(CellSizeProperty);
            }
            set
            {
                SetValue(CellSizeProperty, value);
            }
        }

        private static void OnCellSizePropertyCanged(DependencyObject dobject, 
            DependencyPropertyChangedEventArgs args)
        {
            FixedTextBox tb = dobject as FixedTextBox;
            if (tb != null)
            {
                tb.UpdateControlTemplate();
            }
        }

        /// <summary>
        /// Converts the effective cell size from 96-dpi WPF pixels to 72-dpi PDF units (factor
        /// 0.75), using the default when CellSize is null. The default cell becomes about 14.17 ×
        /// 14.17.
        /// </summary>
        public Size PrintableCellSize
        {
            get
            {
                if (CellSize == null)
                {
                    return LengthUnitHelper.WpfPixelsToPdfPixels(DefaultCellSize);
                }
                return LengthUnitHelper.WpfPixelsToPdfPixels(CellSize.Value);
            }
        }

        [TypeConverter(typeof(PrintableLengthConverter))]
        public double HorizontalCellGap
        {
            get
            {
                return (double)GetValue(HorizontalCellGapProperty);
            }
            set
            {
                SetValue(HorizontalCellGapProperty, value);
            }
        }

        private static void OnHorizontalCellGapPropertyCanged(DependencyObject dobject,
            DependencyPropertyChangedEventArgs args)
        {
            FixedTextBox tb = dobject as FixedTextBox;
            if (tb != null)
            {
                tb.UpdateControlTemplate();
            }
        }

        /// <summary>
        /// With the default gap of 2 px this returns 1.5.
        /// </summary>
        public double PrintableHorizontalCellGap
        {
            get
            {
                return LengthUnitHelper.WpfPixelsToPdfPixels(HorizontalCellGap);
            }
        }
        
        [TypeConverter(typeof(PrintableLengthConverter))]
        public double VerticalCellGap
        {
            get
            {
                return (double)GetValue(VerticalCellGapProperty);
            }
            set
            {
                SetValue(VerticalCellGapProperty, value);
            }
        }

        private static void OnVerticalCellGapPropertyCanged(DependencyObject dobject,
            DependencyPropertyChangedEventArgs args)
        {
            FixedTextBox tb = dobject as FixedTextBox;
            if (tb != null)
            {
                tb.UpdateControlTemplate();
            }
        }

        /// <summary>
        /// With the default gap of 2 px this also returns 1.5.
        /// </summary>
        public double PrintableVerticalCellGap
        {
            get
            {
                return LengthUnitHelper.WpfPixelsToPdfPixels(VerticalCellGap);
            }
        }

        public AlignmentType TextAlignment
        {
            get
            {
                return (AlignmentType)GetValue(TextAlignmentProperty);
            }
            set
            {
                SetValue(TextAlignmentProperty, value);
            }
        }

        private static void OnTextAlignmentPropertyCanged(DependencyObject dobject,
            DependencyPropertyChangedEventArgs args)
        {
            FixedTextBox tb = dobject as FixedTextBox;
            if (tb != null)
            {
                tb.UpdateControlTemplate();
            }
        }

        public char DefaultCellCharacter
        {
            get
            {
                return (char)GetValue(DefaultCellCharacterProperty);
            }
            set
            {
                SetValue(DefaultCellCharacterProperty, value);
            }
        }

        private static void OnDefaultCellCharacterPropertyCanged(DependencyObject dobject,
            DependencyPropertyChangedEventArgs args)
        {
            FixedTextBox tb = dobject as FixedTextBox;
            if (tb != null)
            {
                tb.UpdateControlTemplate();
            }
        }

        public double BorderWidth
        {
            get
            {
                return (double)GetValue(BorderWidthProperty);
            }
            set
            {
                SetValue(BorderWidthProperty, value);
            }
        }

        /// <summary>
        /// The default BorderWidth of 1 gives 0.75.
        /// </summary>
        public double PrintableBorderWidth
        {
            get
            {
                return LengthUnitHelper.WpfPixelsToPdfPixels(BorderWidth);
            }
        }

        private static void OnBorderWidthPropertyCanged(DependencyObject dobject,
            DependencyPropertyChangedEventArgs args)
        {
            FixedTextBox b = dobject as FixedTextBox;
            if (b != null)
            {
                b.UpdateControlTemplate();
            }
        }
    }
}
