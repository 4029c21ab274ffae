/*
 * Turns a WPF control bound to a text value into PDF printable elements: a text box, plus a border
 * rectangle when the control has a border. The four-argument CreatePrintableElement works out size
 * and position from the control's printable geometry, optional size deltas and an optional dynamic
 * location. It then delegates to the five-argument overload that builds the elements, and
 * afterwards shrinks the font when a font-size delta is given. Fonts come from the injected font
 * creator, which also receives resized fonts through AddFont, and border rectangles come from the
 * injected rectangle creator.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.PrintableModel;
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage2.DynamicLocation;
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage2.TableDimensions;
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.WpfControls;
using Font = RalleTro.WELTERIX.DocEngine.Transformation.PDF.PrintableModel.Font;
using TextBox = RalleTro.WELTERIX.DocEngine.Transformation.PDF.PrintableModel.TextBox;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage2.PDFControls
{
  internal class PdfTextBoxCreator : IPdfTextBoxCreator
  {
    private IPdfFontCreator PdfFontCreator { get; set; }
    private IPdfRectangleCreator PdfRectangleCreator { get; set; }

    public PdfTextBoxCreator(IPdfFontCreator pdfFontCreator, IPdfRectangleCreator pdfRectangleCreator)
    {
      PdfFontCreator = pdfFontCreator;
      PdfRectangleCreator = pdfRectangleCreator;
    }

    /// <summary>
    /// Works out the final size and location, builds the elements through the overload below, then
    /// adjusts the text box font; textBoxDynamicModification may be null, but dynamicLocationData
    /// is dereferenced without a check.
    /// </summary>
    public IList<IPrintableElement> CreatePrintableElement(Control xamlControl,
                                                           string data,
                                                           TextBoxDynamicModification textBoxDynamicModification,
                                                           IElementDynamicLocationData dynamicLocationData)
    {
      // The cast throws InvalidCastException if the control does not implement
      // IPrintableGeometryInfo.
      var ipgi = (IPrintableGeometryInfo)xamlControl;
      Size resSize;
      if (textBoxDynamicModification != null)
      {
        var width = ipgi.PrintableSize.Width + textBoxDynamicModification.WidthDifference;
        // Deltas can drive a dimension to zero or below, so it is clamped to 0.001 to stay
        // positive: width 50 with WidthDifference -60 gives -10, stored as 0.001.
        width = width <= 0 ? 0.001 : width;
        var height = ipgi.PrintableSize.Height + textBoxDynamicModification.HeightDifference;
        height = height <= 0 ? 0.001 : height;

        resSize = new Size(width, height);
      }
      else
      {
        resSize = ipgi.PrintableSize;
      }

      Point loc;
      if (dynamicLocationData.ApplyDynamicLocation)
        loc = dynamicLocationData.DynamicLocation;
      else
        loc = ipgi.PrintableLocation;


      // No override font is passed, so the font is the one derived from the control, possibly
      // rescaled by ScaleText.
      var printableElements = CreatePrintableElement(xamlControl, data, loc, resSize, null);
      if (textBoxDynamicModification != null && textBoxDynamicModification.FontSizeDifference != 0.0)
        foreach (PrintableElement pe in printableElements)
        {
          var textBox = pe as TextBox;
          if (textBox != null)
          {
            // The delta is subtracted, not added: Font.Size 10 with FontSizeDifference 2 gives 8,
            // and the result never drops below TextMeasurer.MinFontSize.
            var size = textBox.Font.Size - (float)textBoxDynamicModification.FontSizeDifference;
            size = System.Math.Max(size, TextMeasurer.MinFontSize);
            var f = Font.ChangeSize(textBox.Font, size);
            // The resized font is registered with the font creator before it is assigned;
            // AddFont's return value is not used here.
            PdfFontCreator.AddFont(f);
            textBox.Font = f;


            // These checks run only when a font-size delta is applied, and put the control's
            // BoundTo value in the message.
            if (textBox.Width == 0)
              throw new System.Exception(string.Format("Ширина текстбокса = 0, boundTo={0}",
                                                       (xamlControl as IPrintableBindingInfo).BoundTo));
            if (textBox.Height == 0)
              throw new System.Exception(string.Format("Высота текстбокса = 0, boundTo={0}",
                                                       (xamlControl as IPrintableBindingInfo).BoundTo));
          }
        }
      return printableElements;
    }

    /// <summary>
    /// Builds one text box from the control's font, alignment, foreground and rotation, and appends
    /// a border rectangle only when the control has a border. A non-null overridedFont replaces
    /// whatever font was chosen earlier, including a scaled one.
    /// </summary>
    public IList<IPrintableElement> CreatePrintableElement(Control xamlControl, string data, Point location, Size size, Font overridedFont)
    {
      IList<IPrintableElement> elements = new List<IPrintableElement>();
      var textBox = new TextBox();

      textBox.Text = data;
      textBox.Font = PdfFontCreator.CreateFont(xamlControl);

      // Defaults for controls that are neither StaticText nor the WPF TextBox; only those two
      // types get zero paddings, others keep the printable TextBox's own paddings.
      var textHAlignment = HorizontalAlignment.Left;
      var textVAlignment = VerticalAlignment.Center;      

      if (xamlControl is StaticText)
      {
        var staticText = xamlControl as StaticText;
        textHAlignment = (HorizontalAlignment)staticText.GetValue(StaticText.HorizontalTextAlignmentProperty);
        textVAlignment = (VerticalAlignment)staticText.GetValue(StaticText.VerticalTextAlignmentProperty);
        textBox.Paddings = new System.Drawing.RectangleF(0, 0, 0, 0);
      }
      else if (xamlControl is RalleTro.WELTERIX.DocEngine.Transformation.PDF.WpfControls.TextBox)
      {
        var tempTextBox = xamlControl as RalleTro.WELTERIX.DocEngine.Transformation.PDF.WpfControls.TextBox;
        textHAlignment = (HorizontalAlignment)tempTextBox.GetValue(RalleTro.WELTERIX.DocEngine.Transformation.PDF.WpfControls.TextBox.HorizontalTextAlignmentProperty);
        textVAlignment = (VerticalAlignment)tempTextBox.GetValue(RalleTro.WELTERIX.DocEngine.Transformation.PDF.WpfControls.TextBox.VerticalTextAlignmentProperty);
        textBox.Paddings = new System.Drawing.RectangleF(0, 0, 0, 0);

        // With ScaleText set, the font size is recomputed for data and the target size, and a new
        // font is created and registered only if that size differs from the current one.
        if ((bool)tempTextBox.GetValue(RalleTro.WELTERIX.DocEngine.Transformation.PDF.WpfControls.TextBox.ScaleTextProperty))
        {
          var newFontSize = data.GetScaledFontSize(textBox.Font, size);
          if (newFontSize != textBox.Font.Size)
          {
            var newFont = PdfFontCreator.AddFont(Font.ChangeSize(textBox.Font, newFontSize));
            textBox.Font = newFont;
          }
        }
      }

      textBox.TextAlignmentH = TransformationHelper.GetAlignmentH(textHAlignment);
      textBox.TextAlignmentV = TransformationHelper.GetAlignmentV(textVAlignment);

      // Coordinates and size are narrowed from double to float for the printable model; the text
      // box itself gets no border or fill, since a border is drawn as a separate rectangle.
      textBox.Top = (float)location.Y;
      textBox.Left = (float)location.X;
      textBox.Height = (float)size.Height;
      textBox.Width = (float)size.Width;
      textBox.Border = 0;
      textBox.BorderColor = System.Drawing.Color.White;
      textBox.BorderWidth = 0.0f;
      textBox.Filled = false;

      textBox.FontColor = TransformationHelper.GetColor(xamlControl.Foreground);

      textBox.RotationDegree = TransformationHelper.GetRotationDegree(xamlControl.RenderTransform);

      if (overridedFont != null)
        textBox.Font = overridedFont;

      elements.Add(textBox);

      var borderType = TransformationHelper.GetBorder(xamlControl.BorderThickness);
      var printableBorderWidth = TransformationHelper.GetBorderWidth(xamlControl.BorderThickness);
      // The border rectangle sits outside the text area, grown by the border width plus half this
      // margin on each side: for a 100 x 20 box with border width 1, the size becomes 104 x 24 and
      // the location moves by -2, -2.
      const double borderMargin = 2;

      var printableBorderSize = new Size(size.Width + (printableBorderWidth + (borderMargin / 2)) * 2,
                                         size.Height + (printableBorderWidth + (borderMargin / 2)) * 2);

      var printableBorderLocation = new Point(location.X - (printableBorderWidth + (borderMargin / 2)),
                                              location.Y - (printableBorderWidth + (borderMargin / 2)));


      // When GetBorder returns 0 no rectangle is added, and the list holds only the text box.
      if (borderType != 0)
      {
        elements.Add(PdfRectangleCreator.CreateBorder(printableBorderLocation,
                                                      printableBorderSize,
                                                      borderType,
                                                      printableBorderWidth));
      }

      return elements;
    }

    /// <summary>
    /// Builds a borderless, unfilled text box with the default font, black text, left/middle
    /// alignment and no rotation, without reading any control.
    /// </summary>
    public ITextBox CreateSimpleTextBox(string data, Point location, Size size)
    {
      var textBox = new TextBox();
      textBox.Text = data;
      textBox.Font = PdfFontCreator.CreateDefautFont();

      textBox.TextAlignmentH = iTextSharp.text.Element.ALIGN_LEFT;
      textBox.TextAlignmentV = iTextSharp.text.Element.ALIGN_MIDDLE;
      textBox.Top = (float)location.Y;
      textBox.Left = (float)location.X;
      textBox.Height = (float)size.Height;
      textBox.Width = (float)size.Width;
      textBox.Border = 0;
      textBox.BorderColor = System.Drawing.Color.White;
      textBox.BorderWidth = 0.0f;
      textBox.Filled = false;

      textBox.FontColor = System.Drawing.Color.Black;

      textBox.RotationDegree = 0;

      return textBox;
    }
  }
}
