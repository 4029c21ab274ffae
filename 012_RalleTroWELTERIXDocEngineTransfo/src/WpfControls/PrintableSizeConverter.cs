using System.ComponentModel;
using System.Globalization;
using System.Windows;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.WpfControls
{
    /// <summary>
    /// Reads a XAML size "width,height" into WPF pixels; each length as PrintableLengthConverter
    /// reads it, so "1,2" is 1 cm by 2 cm.
    /// </summary>
    public class PrintableSizeConverter : PrintableLengthConverter
    {
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            var s = value as string;
            if (s == null)
            {
                return base.ConvertFrom(context, culture, value);
            }
            double[] pair = ReadPair(s, "ширина,высота");
            return new Size(pair[0], pair[1]);
        }
    }
}
