using System.ComponentModel;
using System.Globalization;
using System.Windows;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.WpfControls
{
    /// <summary>
    /// Reads a XAML point "x,y" into WPF pixels; each length as PrintableLengthConverter reads it.
    /// </summary>
    public class PrintablePointConverter : PrintableLengthConverter
    {
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            var s = value as string;
            if (s == null)
            {
                return base.ConvertFrom(context, culture, value);
            }
            double[] pair = ReadPair(s, "x,y");
            return new Point(pair[0], pair[1]);
        }
    }
}
