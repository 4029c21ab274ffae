using System.Windows;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.WpfControls
{
    /// <summary>
    /// QR code control.
    /// </summary>
    public class QrCode : DocEnginePrintableWpfControl, IPrintableBindingInfo
    {
        #region BoundTo-Property
        /// <summary>
        /// BoundTo-Property
        /// </summary>
        public static readonly DependencyProperty BoundToProperty = DependencyProperty.Register("BoundTo", typeof(string), typeof(QrCode), null);

        /// <summary>
        /// Gets or set the BoundTo-Property.
        /// </summary>
        public string BoundTo
        {
            // No property metadata is registered, so the default is null for a string, and BoundTo
            // stays null until it is set.
            get { return (string)(this.GetValue(BoundToProperty)); }
            set { this.SetValue(BoundToProperty, value); }
        }
        #endregion BoundTo-Property

        #region Constructor
        /// <summary>
        /// Initializes the <see cref="QrCode"/> class.
        /// </summary>
        static QrCode()
        {
            // this.DefaultStyleKey should be referenced to "this" (object type itself).
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(QrCode), new FrameworkPropertyMetadata(typeof(QrCode)));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="QrCode"/> class.
        /// </summary>
        public QrCode()
        {
            SetDefaultValues();
        }

        /// <summary>
        /// Runs from the instance constructor, so every new QrCode starts with Repeat set to true,
        /// unlike the base class's own default.
        /// </summary>
        private void SetDefaultValues()
        {
            Repeat = true;
        }
        #endregion Constructor
    }
}
