/*
 * Extension methods that turn WPF Thickness, Size, Point and FontStyle values into
 * culture-invariant strings and back, using each type's TypeDescriptor converter. The Ex* contract
 * classes call them from private string properties, so these structures travel as plain text data
 * members.
 */
using System.ComponentModel;
using System.Windows;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.TemplateModel
{
    internal static class ContractConversionHelper
    {
        // преобразователи строка-объект предназначены исключительно для работы с контрактом.
        // адекватная реализация предполагает IL-инструментарий, либо свои типы, а не структуры из Wpf
        private static string ToString<T>(T value)
        {
            // The invariant culture fixes the decimal separator, so a Size of 1.5 by 2 gives the
            // same text whatever the machine's regional settings are.
            return TypeDescriptor.GetConverter(typeof(T)).ConvertToInvariantString(value);
        }

        private static T FromString<T>(string value)
        {
            // A null or empty string yields the type's default value instead of reaching the
            // converter, e.g. a Size of 0 by 0 or a zero Thickness.
            if (string.IsNullOrEmpty(value))
            {
                // для лучшей совместимости с версиями ниже 1.3.2
                return default(T);
            }
            // The converter returns an object, and the cast unboxes it back to the requested
            // structure.
            return (T)TypeDescriptor.GetConverter(typeof(T)).ConvertFromInvariantString(value);
        }

        public static string ThicknessToString(this Thickness thickness)
        {
            return ToString(thickness);
        }

        public static Thickness ThicknessFromString(this string str)
        {
            return FromString<Thickness>(str);
        }

        public static string SizeToString(this Size size)
        {
            return ToString(size);
        }

        public static Size SizeFromString(this string str)
        {
            return FromString<Size>(str);
        }

        public static string PointToString(this Point point)
        {
            return ToString(point);
        }

        public static Point PointFromString(this string str)
        {
            return FromString<Point>(str);
        }

        public static string FontStyleToString(this FontStyle fontStyle)
        {
            return ToString(fontStyle);
        }

        public static FontStyle FontStyleFromString(this string str)
        {
            return FromString<FontStyle>(str);
        }
    }
}
