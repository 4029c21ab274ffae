/*
 * A printable date field laid out as cells. It stores the cell size, the gap between date
 * components, the border width and a BoundTo string, and exposes each length in printable units
 * via LengthUnitHelper.WpfPixelsToPdfPixels. The constructor seeds CellSize, the gap, Repeat and
 * BorderWidth, so an element declared without those attributes still has usable values. Vertical
 * and horizontal cell gaps are fixed at zero in printable form, which leaves
 * DateComponentHorizontalGap as the only adjustable spacing.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.WpfControls
{
    public class Date : DocEnginePrintableWpfControl, IPrintableBindingInfo, IFixedWpfControlInfo
    {
        /// <summary>
        /// Fallback cell size of 20 by 24 WPF units. The constructor applies it, and
        /// PrintableCellSize uses it again when CellSize is later set to null.
        /// </summary>
        public static readonly Size DefaultCellSize = new Size(20, 24);
        public static readonly double DefaultDateComponentHorizontalGap = 8;

        public static readonly DependencyProperty DateComponentHorizontalGapProperty =
                                        DependencyProperty.Register("DateComponentHorizontalGap",
                                                                    typeof(double),
                                                                    typeof(Date),
                                                                    null);

        public static readonly DependencyProperty CellSizeProperty =
            DependencyProperty.Register("CellSize",
                                        typeof(Nullable<Size>),
                                        typeof(Date),
                                        null);
        public static readonly DependencyProperty BoundToProperty =
        DependencyProperty.Register("BoundTo", typeof(string), typeof(Date), null);

        public static readonly DependencyProperty BorderWidthProperty =
            DependencyProperty.Register("BorderWidth",
                                        typeof(double),
                                        typeof(Date),
                                        null);

        static Date()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(Date), new FrameworkPropertyMetadata(typeof(Date)));
        }

        public Date()
            : base()
        {
            this.SetDefaultValues();
        }

        private void SetDefaultValues()
        {
            // These local values replace the registered defaults (null, 0 and false). As a result,
            // a bare Date element gets 20x24 cells, an 8-unit component gap and a 1-unit border,
            // and Repeat is true.
            this.CellSize = DefaultCellSize;
            this.DateComponentHorizontalGap = DefaultDateComponentHorizontalGap;
            this.Repeat = true;
            BorderWidth = 1.0D;
        }

        #region DateComponentHorizontalGap

        /// <summary>
        /// Markup values are parsed through PrintableLengthConverter. The stored number stays in
        /// WPF units until it is read through PrintableDateComponentHorizontalGap.
        /// </summary>
        [TypeConverter(typeof(PrintableLengthConverter))]
        public double DateComponentHorizontalGap
        {
            get
            {
                return ((double)(GetValue(DateComponentHorizontalGapProperty)));
            }
            set
            {
                SetValue(DateComponentHorizontalGapProperty, value);
            }
        }
        public double PrintableDateComponentHorizontalGap
        {
            get
            {
                return LengthUnitHelper.WpfPixelsToPdfPixels(DateComponentHorizontalGap);
            }
        }
        #endregion

        /// <summary>
        /// Constant zero. Unlike the component gap, it cannot be set from markup.
        /// </summary>
        public double PrintableVerticalCellGap
        {
            get
            {
                return 0.0;
            }
        }

        public double PrintableHorizontalCellGap
        {
            get
            {
                return 0.0;
            }
        }

        #region Cell

        [TypeConverter(typeof(PrintableSizeConverter))]
        public Nullable<Size> CellSize
        {
            get
            {
                return ((Nullable<Size>)(GetValue(CellSizeProperty)));
            }
            set
            {
                SetValue(CellSizeProperty, value);
            }
        }
        /// <summary>
        /// Substitutes DefaultCellSize when CellSize is null, so callers always get a size. For
        /// example, CellSize cleared to null yields WpfPixelsToPdfPixels of 20x24 instead of
        /// failing on .Value.
        /// </summary>
        public Size PrintableCellSize
        {
            get
            {
                if (CellSize == null)
                {
                    return (LengthUnitHelper.WpfPixelsToPdfPixels(DefaultCellSize));
                }
                else
                {
                    return LengthUnitHelper.WpfPixelsToPdfPixels(CellSize.Value);
                }
            }
        }
        #endregion
        public string BoundTo
        {
            get
            {
                return (string)(GetValue(BoundToProperty));
            }
            set
            {
                SetValue(BoundToProperty, value);
            }
        }

        #region BorderWidth

        public double BorderWidth
        {
            get
            {
                return ((double)(GetValue(BorderWidthProperty)));
            }
            set
            {
                SetValue(BorderWidthProperty, value);
            }
        }
        /// <summary>
        /// Converts BorderWidth, which is 1.0 unless overridden, into printable units.
        /// </summary>
        public double PrintableBorderWidth
        {
            get
            {
                return LengthUnitHelper.WpfPixelsToPdfPixels(BorderWidth);
            }
        }
        #endregion
    }
}
