/*
 * A Canvas-based base for grouping elements. It mirrors the XLocation/XSize geometry of the
 * printable controls and adds a Condition string and an Orientation that rotates the whole panel.
 * Changing XLocation or XSize reapplies Margin, alignment, Width and Height, while changing
 * Orientation installs a fresh rotation transform and then reapplies the same geometry. Repeat and
 * ElementAlreadyProcessed decide RepeatOnAdditionalPages as in DocEnginePrintableWpfControl.
 * Unlike that class, it has no reentrancy flag and no LayoutUpdated handler, so geometry only
 * flows from the properties into layout.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.WpfControls
{
    public class DocEngineWpfContainer : System.Windows.Controls.Canvas, IDocEnginePrintableWpfControl, IPrintableGeometryInfo
    {
        /// <summary>
        /// Changed only through ElementAlreadyProcessed, and read only when Repeat is false.
        /// </summary>
        private bool _alreadyProcessed = false;

        /// <summary>
        /// Registered without metadata, so Repeat is false unless a derived constructor or markup
        /// sets it. Container's constructor sets it true.
        /// </summary>
        public static readonly DependencyProperty RepeatProperty =
            DependencyProperty.Register("Repeat", typeof(bool), typeof(DocEngineWpfContainer), null);

        /// <summary>
        /// Only stored here; nothing in this class evaluates it.
        /// </summary>
        public static readonly DependencyProperty ConditionProperty =
            DependencyProperty.Register("Condition", typeof(string), typeof(DocEngineWpfContainer), null);


        public static readonly DependencyProperty XSizeProperty =
            DependencyProperty.Register("XSize", typeof(Nullable<Size>), typeof(DocEngineWpfContainer), new PropertyMetadata(XSizePropertyCanged));


        public static readonly DependencyProperty XLocationProperty =
            DependencyProperty.Register("XLocation", typeof(Nullable<Point>), typeof(DocEngineWpfContainer), new PropertyMetadata(XLocationPropertyCanged));


        public static readonly DependencyProperty OrientationProperty =
            DependencyProperty.Register("Orientation", typeof(Orientation), typeof(Container), new PropertyMetadata(OrientationPropertyCanged));


        static DocEngineWpfContainer()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(DocEngineWpfContainer), new FrameworkPropertyMetadata(typeof(DocEngineWpfContainer)));
        }

        #region IDocEnginePrintableWpfControl Members

        /// <summary>
        /// Not virtual, so Container and any other subclass also report false.
        /// </summary>
        public bool ExportToPrintableModel
        {
            get { return false; }
        }

        /// <summary>
        /// If Repeat is true, the result is always true. If Repeat is false, the result is true
        /// until ElementAlreadyProcessed is set true.
        /// </summary>
        public virtual bool RepeatOnAdditionalPages
        {
            get
            {
                if (Repeat)
                {
                    return true;
                }
                else
                {
                    if (!this._alreadyProcessed)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
            }
        }

        public virtual bool ElementAlreadyProcessed
        {
            set
            {
                this._alreadyProcessed = value;
            }
        }

        #endregion
        #region Repeat

        public bool Repeat
        {
            get
            {
                return (bool)GetValue(RepeatProperty);
            }
            set
            {
                SetValue(RepeatProperty, value);
            }
        }

        #endregion
        #region Condition

        public string Condition
        {
            get
            {
                return (string)GetValue(ConditionProperty);
            }
            set
            {
                SetValue(ConditionProperty, value);
            }
        }

        #endregion
        #region Xsize

        [TypeConverter(typeof(PrintableSizeConverter))]
        public Nullable<Size> XSize
        {
            get
            {
                return (Nullable<Size>)GetValue(XSizeProperty);
            }
            set
            {
                SetValue(XSizeProperty, value);
            }
        }
        #endregion

        #region Location
        [TypeConverter(typeof(PrintablePointConverter))]
        public Nullable<Point> XLocation
        {
            get
            {
                return (Nullable<Point>)(GetValue(XLocationProperty));
            }
            set
            {
                SetValue(XLocationProperty, value);
            }
        }
        #endregion

        public Orientation Orientation
        {
            get { return (Orientation)GetValue(OrientationProperty); }
            set
            { SetValue(OrientationProperty, value); }
        }

        /// <summary>
        /// With no metadata default, Orientation starts at the enum's zero value, and no transform
        /// is installed until the value actually changes.
        /// </summary>
        private static void OrientationPropertyCanged(DependencyObject dobject, DependencyPropertyChangedEventArgs args)
        {
            DocEngineWpfContainer d = dobject as DocEngineWpfContainer;

            if (d != null)
            {
                d.SynchronizeOrientation();
            }
        }

        private static void XLocationPropertyCanged(DependencyObject dobject, DependencyPropertyChangedEventArgs args)
        {
            DocEngineWpfContainer dec = dobject as DocEngineWpfContainer;
            if (dec != null)
            {
                dec.SynchronizeGeometry();
            }
        }

        private static void XSizePropertyCanged(DependencyObject dobject, DependencyPropertyChangedEventArgs args)
        {
            DocEngineWpfContainer dec = dobject as DocEngineWpfContainer;

            if (dec != null)
            {
                dec.SynchronizeGeometry();
            }
        }

        /// <summary>
        /// Both orientation branches set the same top-left Margin and Left/Top alignment, so
        /// position does not depend on Orientation; rotation comes only from the RenderTransform. A
        /// null XLocation or XSize leaves the matching layout values untouched.
        /// </summary>
        private void SynchronizeGeometry()
        {
            #region XLocation
            if (XLocation != null)
            {
                if (Orientation == WpfControls.Orientation.Horizontal)
                {
                    Margin = new Thickness(XLocation.Value.X, XLocation.Value.Y, 0, 0);

                    HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                    VerticalAlignment = System.Windows.VerticalAlignment.Top;
                }
                else
                {
                    Margin = new Thickness(XLocation.Value.X, XLocation.Value.Y, 0, 0);

                    HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                    VerticalAlignment = System.Windows.VerticalAlignment.Top;
                }
            }
            #endregion
            #region XSize
            if (XSize != null)
            {
                Width = XSize.Value.Width;
                Height = XSize.Value.Height;
            }
            #endregion
        }

        private void SynchronizeOrientation()
        {
            // The enum's underlying numeric value is used directly as the rotation angle in
            // degrees.
            double angle = ((double)Orientation);

            // A new TransformGroup replaces any existing RenderTransform each time, so earlier
            // rotations do not accumulate. The rotation turns around RenderTransformOrigin, which
            // defaults to the top-left corner, and does not change the layout size.
            TransformGroup tg = new TransformGroup();
            RotateTransform rt = new RotateTransform();
            rt.Angle = angle;
            tg.Children.Add(rt);
            SetValue(RenderTransformProperty, tg);


            // Reapplies XLocation and XSize, so Margin, Width and Height reflect the current
            // values alongside the new transform.
            SynchronizeGeometry();
        }

        #region IPrintableGeometryInfo Members

        /// <summary>
        /// Zero size while XSize is null. Otherwise it is converted through
        /// LengthUnitHelper.WpfPixelsToPdfPixels without regard to Orientation.
        /// </summary>
        public virtual Size PrintableSize
        {
            get
            {
                if (XSize != null)
                {
                    return LengthUnitHelper.WpfPixelsToPdfPixels(XSize.Value);
                }
                else
                {
                    return new Size(0, 0);
                }
            }
        }

        /// <summary>
        /// Zero point while XLocation is null. The rotation is not applied to the returned
        /// location.
        /// </summary>
        public virtual Point PrintableLocation
        {
            get
            {
                if (XLocation != null)
                {
                    return LengthUnitHelper.WpfPixelsToPdfPixels(XLocation.Value);
                }
                else
                {
                    return new Point(0, 0);
                }
            }
        }
        #endregion
    }
}
