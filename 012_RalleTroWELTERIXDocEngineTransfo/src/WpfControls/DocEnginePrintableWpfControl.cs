/*
 * Base class for printable elements that keeps an explicit position (XLocation) and size (XSize)
 * as nullable dependency properties. It pushes these into WPF layout as Margin, alignment, Width
 * and Height, and it can also read them back from the rendered layout. The property-changed
 * callbacks and LayoutUpdated go through SynchronizeGeometry, while CalculateXLocation and
 * CalculateXSize work in the opposite direction. A shared _blockChain flag stops one direction
 * from immediately triggering the other. Printable getters convert the stored values through
 * LengthUnitHelper and return zero when unset.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.WpfControls
{
    public class DocEnginePrintableWpfControl : System.Windows.Controls.Control, IDocEnginePrintableWpfControl, IPrintableGeometryInfo, IFlexibleLocationInfo
    {
        /// <summary>
        /// Reentrancy guard shared by SynchronizeGeometry, CalculateXLocation and CalculateXSize.
        /// While it is set, each of them returns without doing anything.
        /// </summary>
        private bool _blockChain = false;
        /// <summary>
        /// Set only through ElementAlreadyProcessed, and consulted only when Repeat is false.
        /// </summary>
        private bool _alreadyProcessed = false;

        /// <summary>
        /// Registered without metadata, so the default is false. BarCode and Date set it true in
        /// their constructors.
        /// </summary>
        public static readonly DependencyProperty RepeatProperty =
            DependencyProperty.Register("Repeat", typeof(bool), typeof(DocEnginePrintableWpfControl), null);


        /// <summary>
        /// Changes to XSize and XLocation run callbacks that reapply geometry and then call an
        /// overridable hook.
        /// </summary>
        public static readonly DependencyProperty XSizeProperty =
            DependencyProperty.Register("XSize", typeof(Nullable<Size>), typeof(DocEnginePrintableWpfControl), new PropertyMetadata(XSizePropertyCanged));


        public static readonly DependencyProperty XLocationProperty =
            DependencyProperty.Register("XLocation", typeof(Nullable<Point>), typeof(DocEnginePrintableWpfControl), new PropertyMetadata(XLocationPropertyCanged));


        public static readonly DependencyProperty DisplacementDRProperty =
            DependencyProperty.Register("DisplacementDR", typeof(Nullable<Size>), typeof(DocEnginePrintableWpfControl), null);

        public static readonly DependencyProperty PredecessorProperty =
            DependencyProperty.Register("Predecessor", typeof(string), typeof(DocEnginePrintableWpfControl), null);


        static DocEnginePrintableWpfControl()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(DocEnginePrintableWpfControl), new FrameworkPropertyMetadata(typeof(DocEnginePrintableWpfControl)));
        }

        public DocEnginePrintableWpfControl()
            : base()
        {
            //Add a Eventhandler to recalculate the size after each layout update
            this.LayoutUpdated += new EventHandler(DocEnginePrintableWpfControl_LayoutUpdated);
        }

        private void DocEnginePrintableWpfControl_LayoutUpdated(object sender, EventArgs e)
        {
            // Layout might be destroyed when this control is removed from the visual tree.
            // In this case there is a reset to Auto
            // Protect this from being overwritten
            if (!IsLoaded)
            {
                // Once the control is loaded, this handler does nothing. Geometry is then
                // reapplied only through the XSize and XLocation callbacks.
                SynchronizeGeometry();
            }
        }

        #region IDocEnginePrintableWpfControl Members

        public virtual bool ExportToPrintableModel
        {
            get { return true; }
        }

        public virtual bool RepeatOnAdditionalPages
        {
            get
            {
                // If Repeat is true, the result is always true. If Repeat is false, the result is
                // true until ElementAlreadyProcessed is set true, then false, and true again if it
                // is set back to false.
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

        /// <summary>
        /// Write-only, and the only way to change _alreadyProcessed after construction.
        /// </summary>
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
        [TypeConverterAttribute(typeof(PrintablePointConverter))]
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

        /// <summary>
        /// The hook still runs when the change came from CalculateXLocation. In that case
        /// SynchronizeGeometry has already returned at once because _blockChain was set.
        /// </summary>
        private static void XLocationPropertyCanged(DependencyObject dobject, DependencyPropertyChangedEventArgs args)
        {
            DocEnginePrintableWpfControl dec = dobject as DocEnginePrintableWpfControl;
            if (dec != null)
            {
                dec.SynchronizeGeometry();
                dec.OnXLocationPropertyChanged();
            }
        }

        protected virtual void OnXSizePropertyChanged()
        {

        }

        protected virtual void OnXLocationPropertyChanged()
        {

        }
        private static void XSizePropertyCanged(DependencyObject dobject, DependencyPropertyChangedEventArgs args)
        {
            DocEnginePrintableWpfControl dec = dobject as DocEnginePrintableWpfControl;

            if (dec != null)
            {
                dec.SynchronizeGeometry();
                dec.OnXSizePropertyChanged();
            }
        }


        /// <summary>
        /// Applies XLocation as a top-left Margin with Left/Top alignment, so the offset is
        /// measured from the parent's top-left corner, and applies XSize as a fixed Width and
        /// Height. For example, XLocation (30, 50) gives Margin 30,50,0,0. A null value leaves the
        /// matching layout properties as they are.
        /// </summary>
        public virtual void SynchronizeGeometry()
        {
            if (!_blockChain)
            {
                // Raised for the whole body, so any re-entry during these property sets finds the
                // flag set and returns.
                _blockChain = true;

                if (XLocation != null)
                {
                    Margin = new Thickness(XLocation.Value.X, XLocation.Value.Y, 0, 0);

                    HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                    VerticalAlignment = System.Windows.VerticalAlignment.Top;
                }
                if (XSize != null)
                {
                    Width = XSize.Value.Width;
                    Height = XSize.Value.Height;
                }
                _blockChain = false;
            }
        }


        /// <summary>
        /// Reads the control's rendered top-left corner relative to its Parent and stores it as
        /// XLocation. Because _blockChain is set, the resulting change callback does not write the
        /// value back into Margin.
        /// </summary>
        public void CalculateXLocation()
        {
            if (!_blockChain)
            {
                _blockChain = true;
                XLocation = TranslatePoint(new Point(0, 0), (UIElement)Parent);
                _blockChain = false;
            }
        }
        /// <summary>
        /// Captures ActualWidth and ActualHeight as XSize. Both are zero until a layout pass has
        /// measured the control, so calling this earlier stores a zero size.
        /// </summary>
        public void CalculateXSize()
        {
            if (!_blockChain)
            {
                _blockChain = true;
                XSize = new Size(ActualWidth, ActualHeight);
                _blockChain = false;
            }
        }
        #endregion

        #region IPrintableGeometryInfo Members

        /// <summary>
        /// Reports zero extent while XSize is null, that is, when the size was never set explicitly
        /// or through CalculateXSize.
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

        /// <summary>
        /// Nothing in this class assigns it, so it stays null unless set from outside.
        /// </summary>
        public WpfControlLocationArea WpfControlLocationArea
        {
            get;
            set;
        }

        /// <summary>
        /// Zero when DisplacementDR is null; otherwise the converted size.
        /// </summary>
        public virtual Size PrintableDisplacementDR
        {
            get
            {
                if (DisplacementDR != null)
                {
                    return LengthUnitHelper.WpfPixelsToPdfPixels(DisplacementDR.Value);
                }
                else
                {
                    return new Size(0, 0);
                }

            }
        }
        [TypeConverterAttribute(typeof(PrintableSizeConverter))]
        public Nullable<Size> DisplacementDR
        {
            get
            {
                return (Nullable<Size>)(GetValue(DisplacementDRProperty));
            }
            set
            {
                SetValue(DisplacementDRProperty, value);
            }
        }


        public string Predecessor
        {
            get
            {
                return (string)(GetValue(PredecessorProperty));
            }
            set
            {
                SetValue(PredecessorProperty, value);
            }
        }
        /// <summary>
        /// True for any non-empty Predecessor. Null or an empty string gives false.
        /// </summary>
        public bool FlexibleLocation
        {
            get
            {
                return !string.IsNullOrEmpty(Predecessor);
            }
        }
        #endregion
    }
}
