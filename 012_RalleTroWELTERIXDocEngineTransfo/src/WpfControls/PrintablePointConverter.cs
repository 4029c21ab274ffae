using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.WpfControls
{
    /// <summary>
    /// Reads a XAML point "x,y" into WPF pixels; each length as PrintableLengthConverter reads it.
    /// </summary>
    public class PrintablePointConverter : TypeConverter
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
                throw new FormatException(s + ": точка задается как \"x,y\".");
            }
            return new Point(LengthUnitHelper.StringToWpfPixels(parts[0].Trim()), LengthUnitHelper.StringToWpfPixels(parts[1].Trim()));
        }
    }
}
