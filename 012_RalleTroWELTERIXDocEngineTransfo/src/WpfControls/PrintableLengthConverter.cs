using System;
using System.ComponentModel;
using System.Globalization;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.WpfControls
{
    /// <summary>
    /// Reads a XAML length such as "1cm", "10mm", "12px", "1in" or "2.5" (centimetres) into WPF
    /// pixels.
    /// </summary>
    public class PrintableLengthConverter : TypeConverter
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
            return LengthUnitHelper.StringToWpfPixels(s.Trim());
        }

        /// <summary>
        /// Two lengths separated by a comma, as Size and Point take them; "form" names them in the
        /// error message.
        /// </summary>
        protected static double[] ReadPair(string s, string form)
        {
            var parts = s.Split(',');
            if (parts.Length != 2)
            {
                throw new FormatException(s + ": значение задается как \"" + form + "\".");
            }
            return new[] { LengthUnitHelper.StringToWpfPixels(parts[0].Trim()), LengthUnitHelper.StringToWpfPixels(parts[1].Trim()) };
        }
    }
}
