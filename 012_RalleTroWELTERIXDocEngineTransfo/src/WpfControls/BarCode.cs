/*
 * A printable barcode element holding a text Value and a BoundTo string. Geometry, Repeat and the
 * page-repeat decision all come from DocEnginePrintableWpfControl.
 */
using System.Windows;
using System.Windows.Controls;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.WpfControls
{
    public class BarCode : DocEnginePrintableWpfControl, IStaticValueProvider
    {
        public static readonly DependencyProperty ValueProperty =
            DependencyProperty.Register("Value", typeof(string), typeof(BarCode), null);

        public static readonly DependencyProperty BoundToProperty =
            DependencyProperty.Register("BoundTo", typeof(string), typeof(BarCode), null);


        static BarCode()
        {
            // Makes WPF look up the default template under BarCode's own type key rather than the
            // base control's.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(BarCode), new FrameworkPropertyMetadata(typeof(BarCode)));
        }
        public BarCode()
            : base()
        {
            this.SetDefaultValues();
        }
        private void SetDefaultValues()
        {
            // Replaces the registered defaults of null and false, so Value reads as an empty
            // string and the barcode repeats unless markup says otherwise.
            this.Value = "";
            this.Repeat = true;
        }

        public string Value
        {
            get
            {
                return (string)GetValue(ValueProperty);
            }
            set
            {
                SetValue(ValueProperty, value);
            }
        }

        public string BoundTo
        {
            get { return (string)GetValue(BoundToProperty); }
            set { SetValue(BoundToProperty, value); }
        }
    }
}
