using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.WpfControls
{
    /// <summary>
    /// Reads a XAML size "width,height" into WPF pixels; each length as PrintableLengthConverter
    /// reads it, so "1,2" is 1 cm by 2 cm.
    /// </summary>
    public class PrintableSizeConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            var s = value as string;
            if (s == null)
            {
                return base.ConvertFrom(context, culture, value);
            }
            var parts = s.Split(',');
            if (parts.Length != 2)
            {
                throw new FormatException(s + ": размер задается как \"ширина,высота\".");
            }
            return new Size(LengthUnitHelper.StringToWpfPixels(parts[0].Trim()), LengthUnitHelper.StringToWpfPixels(parts[1].Trim()));
        }
    }
}
