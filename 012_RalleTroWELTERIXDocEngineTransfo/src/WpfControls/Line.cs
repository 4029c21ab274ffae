/*
 * A printable line whose template shape "theLine" runs from the element's top-left corner to
 * (XSize.Width, XSize.Height), so XSize serves as the line's direction and length.
 * SynchronizeGeometry places the element by margin at XLocation and sizes it from XSize. Loading
 * or changing either value redraws the line.
 */
using System.Windows;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.WpfControls
{
    public class Line : DocEnginePrintableWpfControl
    {
        static Line()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(Line),
                new FrameworkPropertyMetadata(typeof(Line)));
        }

        public Line()
        {
            Loaded += new RoutedEventHandler(Line_Loaded);
            SetDefaultValues();
        }

        private void SetDefaultValues()
        {
            Repeat = true;
            WpfControlLocationArea = new WpfControlLocationArea();
        }

        private void Line_Loaded(object sender, RoutedEventArgs e)
        {
            UpdateControlTemplate();
        }

        protected override void OnXSizePropertyChanged()
        {
            UpdateControlTemplate();
        }

        protected override void OnXLocationPropertyChanged()
        {
            UpdateControlTemplate();
        }

        private void UpdateControlTemplate()
        {
            if (Template != null)
            {
                System.Windows.Shapes.Line theLine =
                    Template.FindName("theLine", this) as System.Windows.Shapes.Line;
                // The line is updated only when both XSize and XLocation have values, although
                // only XSize sets its end point.
                if (theLine != null && XSize.HasValue && XLocation.HasValue)
                {
                    theLine.X1 = 0;
                    theLine.Y1 = 0;
                    theLine.X2 = XSize.Value.Width;
                    theLine.Y2 = XSize.Value.Height;
                }
            }
        }

        /// <summary>
        /// Absolute placement: a left/top margin combined with left/top alignment puts the
        /// element's corner at XLocation within its parent.
        /// </summary>
        public override void SynchronizeGeometry()
        {
            if (XLocation != null)
            {
                Margin = new Thickness(XLocation.Value.X, XLocation.Value.Y, 0, 0);
                HorizontalAlignment = HorizontalAlignment.Left;
                VerticalAlignment = VerticalAlignment.Top;
            }
            if (XSize != null)
            {
                Size size = GetNormalizedXSize();
                Width = size.Width;
                Height = size.Height;
            }
        }

        private Size GetNormalizedXSize()
        {
            if (XSize == null)
            {
                return Size.Empty;
            }
            Size size = XSize.Value;
            // Each dimension is raised to at least 1 so that a flat line still has a visible
            // element. For example, XSize (100, 0) gives a 100 × 1 element while the line still
            // ends at (100, 0).
            return new Size((size.Width < 1) ? 1 : size.Width, (size.Height < 1) ? 1 : size.Height);
        }
    }
}
