/*
 * Converts lengths between unit strings, WPF pixels at 96 per inch and PDF units at 72 per inch.
 * Strings are parsed and formatted with "." as the decimal separator, whatever the current
 * culture. Text without a suffix means centimetres in both directions, so the default output of
 * WpfPixelsToString parses back through StringToWpfPixels.
 */
using System;
using System.Windows;
using System.Globalization;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.WpfControls
{
    /// <summary>
    /// Вспомогательный класс для работы с единицами измерения длины в XAML.
    /// </summary>
    public class LengthUnitHelper
    {
        private const double WpfDpi = 96;
        private const double PdfDpi = 72;
        /// <summary>
        /// 72 / 96 = 0.75, so 100 WPF pixels become 75 PDF units.
        /// </summary>
        private const double WpfToPdfCoefficient = PdfDpi / WpfDpi;
        private const double MillimetersPerInch = 25.4;
        /// <summary>
        /// About 3.7795 px per millimetre and 37.795 px per centimetre.
        /// </summary>
        private const double PixelsPerMillimeter = WpfDpi / MillimetersPerInch;
        private const double PixelsPerCentimeter = 10 * PixelsPerMillimeter;

        /// <summary>
        /// Created lazily on first use, then reused by every parse and format call.
        /// </summary>
        private static IFormatProvider theNumberFormat = null;
        private static IFormatProvider NumberFormat
        {
            get
            {
                if (theNumberFormat == null)
                {
                    NumberFormatInfo result = new NumberFormatInfo();
                    result.NumberDecimalSeparator = ".";
                    theNumberFormat = result;
                }
                return theNumberFormat;
            }
        }

        private static double ParseDouble(string s)
        {
            return double.Parse(s, NumberFormat);
        }

        /// <summary>
        /// Suffixes are tested in the order px, mm, cm, in, and the test is case-sensitive; any
        /// other text is read as a bare number of centimetres. For example, "1in" gives 96, "10mm"
        /// ≈ 37.8 and "2.5" ≈ 94.49. A suffix with no number, such as "mm", leaves an empty string,
        /// which double.Parse rejects with a FormatException.
        /// </summary>
        public static double StringToWpfPixels(string s)
        {
            if(s.EndsWith("px"))
            {
                return ParseDouble(StringExcept2LastChars(s));
            }
            if (s.EndsWith("mm"))
            {
                return ParseDouble(StringExcept2LastChars(s)) * PixelsPerMillimeter;
            }
            if (s.EndsWith("cm"))
            {
                return ParseDouble(StringExcept2LastChars(s)) * PixelsPerCentimeter;
            }
            if (s.EndsWith("in"))
            {
                return ParseDouble(StringExcept2LastChars(s)) * WpfDpi;
            }
            return ParseDouble(s) * PixelsPerCentimeter;
        }

        public static string WpfPixelsToString(double wpfPixels)
        {
            return WpfPixelsToString(wpfPixels, LengthUnit.Centimeter);
        }

        public static string WpfPixelsToString(double wpfPixels, LengthUnit destinationLengthUnit)
        {
            double num;
            string units;
            switch (destinationLengthUnit)
            {
                case LengthUnit.Pixel: num = wpfPixels;
                    units = "px";
                    break;
                case LengthUnit.Millimeter: num = wpfPixels / PixelsPerMillimeter;
                    units = "mm";
                    break;
                // Only the centimetre branch rounds (to 3 decimals), and it adds no suffix so the
                // result matches the parser's unsuffixed-centimetre rule. For example, 37.795275
                // px gives "1". The other units keep full precision.
                case LengthUnit.Centimeter: num = Math.Round(wpfPixels / PixelsPerCentimeter, 3);
                    units = "";
                    break;
                case LengthUnit.Inch: num = wpfPixels / WpfDpi;
                    units = "in";
                    break;
                default: throw new ArgumentOutOfRangeException("destinationLengthUnit",
                        string.Format("Unknown destination unit: {0}", destinationLengthUnit));
            }
            string numStr = num.ToString(NumberFormat);
            return string.Format("{0}{1}", numStr, units);
        }

        /// <summary>
        /// Drops the two-character unit suffix. Strings shorter than 3 characters give an empty
        /// string, and null gives null.
        /// </summary>
        private static string StringExcept2LastChars(string s)
        {
            if (s == null)
            {
                return null;
            }
            if (s.Length < 3)
            {
                return string.Empty;
            }
            return s.Substring(0, s.Length - 2);
        }

        public static double WpfPixelsToPdfPixels(double wpfPixels)
        {
            return wpfPixels * WpfToPdfCoefficient;
        }

        public static Size WpfPixelsToPdfPixels(Size wpfSize)
        {
            return new Size(wpfSize.Width * WpfToPdfCoefficient, wpfSize.Height * WpfToPdfCoefficient);
        }

        public static Point WpfPixelsToPdfPixels(Point wpfPoint)
        {
            return new Point(wpfPoint.X * WpfToPdfCoefficient, wpfPoint.Y * WpfToPdfCoefficient);
        }
    }
}
