/*
 * An image control whose Source is a plain dependency property with no change callback, so it
 * defaults to null. Its printable geometry is constant: PrintableLocation always returns (10, 200)
 * and PrintableSize always returns 200 × 50, whatever size or position the control has in WPF.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.WpfControls
{
    public class Picture : DocEnginePrintableWpfControl
    {
        public static readonly DependencyProperty SourceProperty =
            DependencyProperty.Register("Source", typeof(ImageSource), typeof(Picture));

        static Picture()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(Picture),
                new FrameworkPropertyMetadata(typeof(Picture)));
        }

        public Picture()
        {
            SetTestData();
        }

        public ImageSource Source
        {
            get
            {
                return (ImageSource)GetValue(SourceProperty);
            }
            set
            {
                SetValue(SourceProperty, value);
            }
        }

        private void SetTestData()
        {
        }

        /// <summary>
        /// Overrides the base PrintableLocation with a point that does not depend on any property
        /// of this instance.
        /// </summary>
        public override System.Windows.Point PrintableLocation
        {
            get
            {
                return new Point(10, 200);
            }
        }

        public override Size PrintableSize
        {
            get
            {
                return new Size(200, 50);
            }
        }
    }
}
