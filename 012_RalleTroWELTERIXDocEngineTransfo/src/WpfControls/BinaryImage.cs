/*
 * A WPF control that holds an image as a string dependency property and exposes it as
 * IStaticValueProvider.Value. It also has a BoundTo string property, and every instance sets
 * Repeat to true on construction.
 */
using System.Windows;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.WpfControls
{
  #region Using Directives


  using RalleTro.WELTERIX.DocEngine.Transformation.PDF.TemplateAbstraction;
  #endregion

  public class BinaryImage : DocEnginePrintableWpfControl, IStaticValueProvider
  {
    public static readonly DependencyProperty ImageProperty;
    public static readonly DependencyProperty BoundToProperty;

    /// <summary>
    /// Registers both properties once per type and overrides the default style key, so the
    /// control's style is looked up by its own type.
    /// </summary>
    static BinaryImage()
    {
      // Null metadata gives Image no explicit default, so it starts as null.
      ImageProperty = DependencyProperty.Register("Image", typeof(string), typeof(BinaryImage), null);
      BoundToProperty = DependencyProperty.Register(
        "BoundTo",
        typeof(string),
        typeof(BinaryImage));
      DefaultStyleKeyProperty.OverrideMetadata(
        typeof(BinaryImage), new FrameworkPropertyMetadata(typeof(BinaryImage)));
    }

    public BinaryImage()
    {
      SetDefaultValues();
    }

    /// <summary>
    /// Repeat is inherited from the base class; only its starting value is set here.
    /// </summary>
    private void SetDefaultValues()
    {
      this.Repeat = true;
    }

    public string Image
    {
      get { return (string)GetValue(ImageProperty); }
      set { SetValue(ImageProperty, value); }
    }

    /// <summary>
    /// Value simply returns Image, so both read the same dependency property.
    /// </summary>
    public string Value
    {
      get { return this.Image; }
    }

    public string BoundTo
    {
      get { return (string)GetValue(BoundToProperty); }
      set { SetValue(BoundToProperty, value); }
    }
  }
}
