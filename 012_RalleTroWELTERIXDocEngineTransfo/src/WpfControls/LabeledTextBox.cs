/*
 * A labelled entry field built on this namespace's own TextBox class, which takes precedence over
 * System.Windows.Controls.TextBox. It adds label text and width, a ScaleText flag and a row count.
 * UpdateControlTemplate keeps the first child of the template's "vertPanel" StackPanel and appends
 * RowCount − 1 underlined WPF text boxes; it runs on Loaded and whenever RowCount changes. The
 * base constructor runs first, so the base class's defaults and its own Loaded handler also apply
 * to every instance.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.WpfControls
{
    public class LabeledTextBox : TextBox
    {
        public static readonly int DefaultRowCount = 2;
        public static readonly string DefaultLabelText = "Метка";
        public static readonly double DefaultLabelWidth = 30;

        public static readonly DependencyProperty LabelTextProperty =
            DependencyProperty.Register("LabelText", typeof(string), typeof(LabeledTextBox));

        public static readonly DependencyProperty LabelWidthProperty =
            DependencyProperty.Register("LabelWidth", typeof(double), typeof(LabeledTextBox));

        public static readonly DependencyProperty ScaleTextProperty =
            DependencyProperty.Register("ScaleText", typeof(bool), typeof(LabeledTextBox), 
            new FrameworkPropertyMetadata(false));
        
        public static readonly DependencyProperty RowCountProperty =
            DependencyProperty.Register("RowCount", typeof(int), typeof(LabeledTextBox),
            new PropertyMetadata(OnRowCountPropertyChanged));

        public string LabelText
        {
            get
            {
                return (string)GetValue(LabelTextProperty);
            }
            set
            {
                SetValue(LabelTextProperty, value);
            }
        }

        [TypeConverter(typeof(PrintableLengthConverter))]
        public double LabelWidth
        {
            get
            {
                return (double)GetValue(LabelWidthProperty);
            }
            set
            {
                SetValue(LabelWidthProperty, value);
            }
        }

        /// <summary>
        /// LabelWidth is in WPF pixels; the default of 30 becomes 22.5 in PDF units.
        /// </summary>
        public double PrintableLabelWidth
        {
            get
            {
                return LengthUnitHelper.WpfPixelsToPdfPixels(LabelWidth);
            }
        }

        public bool ScaleText
        {
            get
            {
                return (bool)GetValue(ScaleTextProperty);
            }
            set
            {
                SetValue(ScaleTextProperty, value);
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

        private static void OnRowCountPropertyChanged(DependencyObject dobject,
            DependencyPropertyChangedEventArgs args)
        {
            LabeledTextBox tb = dobject as LabeledTextBox;
            if (tb != null)
            {
                tb.UpdateControlTemplate();
            }
        }

        static LabeledTextBox()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(LabeledTextBox),
                new FrameworkPropertyMetadata(typeof(LabeledTextBox)));
        }

        public LabeledTextBox()
        {
            SetDefaultValues();
            Loaded += new RoutedEventHandler(LabeledTextBox_Loaded);
        }

        void LabeledTextBox_Loaded(object sender, RoutedEventArgs e)
        {
            UpdateControlTemplate();
        }

        private void UpdateControlTemplate()
        {
            // Row counts below 1 are clamped to 1. The assignment fires OnRowCountPropertyChanged,
            // which re-enters this method with RowCount 1 and rebuilds. The outer call then
            // continues and rebuilds again with the same value, producing the same panel.
            if (RowCount < 1)
            {
                RowCount = 1;
            }
            if (Template != null)
            {
                StackPanel vertPanel = Template.FindName("vertPanel", this) as StackPanel;
                if (vertPanel != null)
                {
                    // The first child is kept as the label row and survives every rebuild, while
                    // all other children are discarded, so repeated rebuilds never duplicate rows.
                    // This step needs the panel to have at least one child.
                    UIElement label = vertPanel.Children[0];
                    vertPanel.Children.Clear();
                    vertPanel.Children.Add(label);
                    // Starts at 1 because the kept first child counts toward RowCount. The default
                    // RowCount of 2 gives the label plus one text box, and RowCount 1 gives the
                    // label alone.
                    for (int i = 1; i < RowCount; i++)
                    {
                        // Fully qualified so these rows are plain WPF text boxes rather than this
                        // project's TextBox.
                        System.Windows.Controls.TextBox tb = new System.Windows.Controls.TextBox();
                        // Each extra row shows the BoundTo path string in italics, with only a 2
                        // px black bottom border so it reads as an underlined line.
                        tb.Text = BoundTo;
                        tb.FontStyle = FontStyles.Italic;
                        tb.Margin = new Thickness(0);
                        tb.BorderThickness = new Thickness(0, 0, 0, 2);
                        tb.BorderBrush = new SolidColorBrush(Colors.Black);
                        vertPanel.Children.Add(tb);
                    }
                }
            }
        }

        /// <summary>
        /// Runs after the base TextBox constructor's own defaults, so Repeat and
        /// WpfControlLocationArea are assigned twice and the base's area object is replaced. The
        /// RowCount assignment rebuilds only if a template is already applied.
        /// </summary>
        private void SetDefaultValues()
        {
            RowCount = DefaultRowCount;
            LabelText = DefaultLabelText;
            LabelWidth = DefaultLabelWidth;
            Repeat = true;
            ScaleText = false;
            WpfControlLocationArea = new WpfControlLocationArea();
        }
    }
}
