/*
 * Defines a printable rectangle control with a bindable Filled flag. Each new instance starts with
 * Repeat set to true and gets its own fresh location area. The static constructor tells WPF to
 * look up a default style keyed to this type.
 */
using System.Windows;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.WpfControls
{
    public class Rectangle : DocEnginePrintableWpfControl
    {
        public static readonly DependencyProperty FilledProperty;
        static Rectangle()
        {
            // Registered without metadata, so Filled takes the bool default of false until set.
            FilledProperty = DependencyProperty.Register("Filled", typeof(bool), typeof(Rectangle), null);
            DefaultStyleKeyProperty.OverrideMetadata(typeof(Rectangle), new FrameworkPropertyMetadata(typeof(Rectangle)));
        }

        public Rectangle()
        {
            SetDefaultValues();
        }

        private void SetDefaultValues()
        {
            this.Repeat = true;

            this.WpfControlLocationArea = new WpfControlLocationArea();
        }

        public bool Filled
        {
            get { return (bool)GetValue(FilledProperty); }
            set { SetValue(FilledProperty, value); }
        }
    }
}
