/*
 * A Canvas-based container that adds binding, multiplicity and relative-placement data to
 * DocEngineWpfContainer, which supplies Repeat, Condition, XSize, XLocation and Orientation
 * handling. Its constructor gives each instance a fresh WpfControlLocationArea and sets Repeat
 * true, so WpfControlLocationArea is non-null unless a caller replaces it. DisplacementDR and
 * Predecessor are declared here because the container base class has neither. Their printable
 * forms follow the same null-to-zero pattern as DocEnginePrintableWpfControl.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.WpfControls
{
    public class Container : DocEngineWpfContainer, IPrintableBindingInfo, IPrintableCompoundControl, IFlexibleLocationInfo
    {
        public static readonly DependencyProperty BoundToProperty =
            DependencyProperty.Register("BoundTo", typeof(string), typeof(Container), null);


        public static readonly DependencyProperty MultipleProperty =
            DependencyProperty.Register("Multiple", typeof(bool), typeof(Container), null);


        public static readonly DependencyProperty DisplacementDRProperty =
            DependencyProperty.Register("DisplacementDR", typeof(Nullable<Size>), typeof(Container), null);

        public static readonly DependencyProperty PredecessorProperty =
            DependencyProperty.Register("Predecessor", typeof(string), typeof(Container), null);


        static Container()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(Container), new FrameworkPropertyMetadata(typeof(Container)));
        }
        public Container()
            : base()
        {
            this.SetDefaultValues();
        }
        private void SetDefaultValues()
        {
            // Overrides the registered default of false, so containers repeat unless markup sets
            // Repeat to False.
            this.Repeat = true;
            this.WpfControlLocationArea = new WpfControlLocationArea();
        }

        #region BoundTo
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
        #endregion
        #region Multiple
        /// <summary>
        /// Registered without metadata, so it reads false until set.
        /// </summary>
        public bool Multiple
        {
            get
            {
                return (bool)GetValue(MultipleProperty);
            }
            set
            {
                SetValue(MultipleProperty, value);
            }
        }
        #endregion

        #region IPrintableCompoundControl
        public WpfControlLocationArea WpfControlLocationArea
        {
            get;
            set;
        }
        #endregion
        #region DisplacementDR

        /// <summary>
        /// Returns DisplacementDR converted through LengthUnitHelper.WpfPixelsToPdfPixels, or a
        /// zero size when DisplacementDR is null, so consumers never receive a null displacement.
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
        /// <summary>
        /// Markup strings are parsed through PrintableSizeConverter, and null means no
        /// displacement.
        /// </summary>
        [TypeConverter(typeof(PrintableSizeConverter))]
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
        #endregion
        #region Predecessor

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
        /// Null or an empty Predecessor gives false. Any other string, including whitespace, gives
        /// true.
        /// </summary>
        public bool FlexibleLocation
        {
            get { return !String.IsNullOrEmpty(Predecessor); }
        }

        #endregion
    }
}
