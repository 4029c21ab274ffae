/*
 * A printable text field whose template part "theTextBox", a standard WPF TextBox, receives the
 * horizontal and vertical text alignment and the wrapping mode. Those three properties have change
 * callbacks that copy them into the template part, and the Loaded handler does the same once the
 * template exists. BoundTo, ScaleText and NsiBinding are only stored here and never reach the
 * template.
 */
using System.Windows;
using System.Windows.Controls;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.WpfControls
{
    public class TextBox : DocEnginePrintableWpfControl, IPrintableBindingInfo, IPrintableNsiBindingInfo
    {
        private const HorizontalAlignment DefaultHorizontalTextAlignment = HorizontalAlignment.Left;
        private const VerticalAlignment DefaultVerticalTextAlignment = VerticalAlignment.Top;
        private const TextWrapping DefaultWrapText = TextWrapping.Wrap;

        /// <summary>
        /// Registered without a callback, so changing the binding path leaves the displayed
        /// template untouched.
        /// </summary>
        public static readonly DependencyProperty BoundToProperty =
            DependencyProperty.Register("BoundTo", typeof(string), typeof(TextBox));

        public static readonly DependencyProperty ScaleTextProperty =
            DependencyProperty.Register("ScaleText", typeof(bool), typeof(TextBox), new FrameworkPropertyMetadata(false));

        /// <summary>
        /// AffectsRender makes WPF re-render this control when the value changes, and the callback
        /// pushes the value into the inner box. The metadata defaults Left, Top and Wrap are the
        /// same values that SetDefaultValues assigns.
        /// </summary>
        public static readonly DependencyProperty HorizontalTextAlignmentProperty =
            DependencyProperty.Register("HorizontalTextAlignment", typeof(HorizontalAlignment), typeof(TextBox),
            new FrameworkPropertyMetadata(HorizontalAlignment.Left, FrameworkPropertyMetadataOptions.AffectsRender,
                HorizontalTextAlignmentChanged));
        public static readonly DependencyProperty VerticalTextAlignmentProperty =
            DependencyProperty.Register("VerticalTextAlignment", typeof(VerticalAlignment), typeof(TextBox),
            new FrameworkPropertyMetadata(VerticalAlignment.Top, FrameworkPropertyMetadataOptions.AffectsRender,
                VerticalTextAlignmentChanged));
        public static readonly DependencyProperty WrapTextProperty =
            DependencyProperty.Register("WrapText", typeof(TextWrapping), typeof(TextBox),
            new FrameworkPropertyMetadata(TextWrapping.Wrap, FrameworkPropertyMetadataOptions.AffectsRender,
                WrapTextChanged));

        public static readonly DependencyProperty NsiBindingProperty =
            DependencyProperty.Register("NsiBinding", typeof(string), typeof(TextBox));

        static TextBox()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(TextBox),
                new FrameworkPropertyMetadata(typeof(TextBox)));
        }

        public TextBox()
        {
            SetDefaultValues();
            Loaded += new RoutedEventHandler(TextBox_Loaded);
        }

        void TextBox_Loaded(object sender, RoutedEventArgs e)
        {
            UpdateControlTemplate();
        }

        /// <summary>
        /// These values equal the registered defaults, so the assignments raise no change
        /// callbacks. Nothing reaches the inner box until TextBox_Loaded calls
        /// UpdateControlTemplate.
        /// </summary>
        private void SetDefaultValues()
        {
            HorizontalTextAlignment = HorizontalAlignment.Left;
            VerticalTextAlignment = VerticalAlignment.Top;
            Repeat = true;
            ScaleText = false;
            WrapText = TextWrapping.Wrap;
            WpfControlLocationArea = new WpfControlLocationArea();
        }

        /// <summary>
        /// Does nothing before a template is applied or if the template has no WPF TextBox named
        /// "theTextBox". It writes all three layout settings together and never touches the inner
        /// box's text.
        /// </summary>
        private void UpdateControlTemplate()
        {
            if (Template != null)
            {
                System.Windows.Controls.TextBox theTextBox = Template.FindName("theTextBox", this) as System.Windows.Controls.TextBox;
                if (theTextBox != null)
                {
                    // The text alignment maps onto the inner box's content alignment, so it
                    // positions the text inside the box, not the control inside its parent.
                    theTextBox.VerticalContentAlignment = VerticalTextAlignment;
                    theTextBox.HorizontalContentAlignment = HorizontalTextAlignment;
                    theTextBox.TextWrapping = WrapText;
                }
            }
        }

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
        /// Stored only; this class does not use it when updating its template.
        /// </summary>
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

        public HorizontalAlignment HorizontalTextAlignment
        {
            get
            {
                return (HorizontalAlignment)GetValue(HorizontalTextAlignmentProperty);
            }
            set
            {
                SetValue(HorizontalTextAlignmentProperty, value);
            }
        }

        /// <summary>
        /// All three change callbacks go through UpdateControlTemplate, which rewrites all three
        /// settings together, so the order in which the properties change does not matter.
        /// </summary>
        private static void HorizontalTextAlignmentChanged(DependencyObject dobject,
            DependencyPropertyChangedEventArgs args)
        {
            TextBox b = dobject as TextBox;
            if(b != null)
            {
                b.UpdateControlTemplate();
            }
        }

        public VerticalAlignment VerticalTextAlignment
        {
            get
            {
                return (VerticalAlignment)GetValue(VerticalTextAlignmentProperty);
            }
            set
            {
                SetValue(VerticalTextAlignmentProperty, value);
            }
        }

        private static void VerticalTextAlignmentChanged(DependencyObject dobject,
            DependencyPropertyChangedEventArgs args)
        {
            TextBox b = dobject as TextBox;
            if (b != null)
            {
                b.UpdateControlTemplate();
            }
        }

        public TextWrapping WrapText
        {
            get
            {
                return (TextWrapping)GetValue(WrapTextProperty);
            }
            set
            {
                SetValue(WrapTextProperty, value);
            }
        }

        private static void WrapTextChanged(DependencyObject dobject,
            DependencyPropertyChangedEventArgs args)
        {
            TextBox b = dobject as TextBox;
            if (b != null)
            {
                b.UpdateControlTemplate();
            }
        }

        /// <summary>
        /// Stored alongside BoundTo without a callback and has no effect on the template.
        /// </summary>
        public string NsiBinding
        {
            get
            {
                return (string)GetValue(NsiBindingProperty);
            }
            set
            {
                SetValue(NsiBindingProperty, value);
            }
        }
    }
}
