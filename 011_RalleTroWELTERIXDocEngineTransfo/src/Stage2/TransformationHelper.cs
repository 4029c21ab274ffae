/*
 * Static helpers that turn WPF property values into the values the PDF printable model uses: font
 * flags, alignment codes, border flags and widths, a rotation angle, and lengths. Lengths go from
 * WPF pixels to PDF points by way of centimetres, a factor of about 0.75, so 100 becomes about 75,
 * and a NaN result becomes 0. The grid helpers build a position from the grid's canvas offset, the
 * sizes of the rows or columns before the cell, and the element's margin.
 */
using System.Windows;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage2 {
    using System.Windows.Controls;

    using RalleTro.WELTERIX.DocEngine.Transformation.PDF.PrintableModel;
    using Grid = System.Windows.Controls.Grid;
    using TextBox = System.Windows.Controls.TextBox;

    public static class TransformationHelper {

        /// <summary>
        /// Compares the weight's name, so only SemiBold, Bold and ExtraBold count as bold; Normal,
        /// Medium and every other name give false.
        /// </summary>
        public static bool GetFontBold(System.Windows.FontWeight xamlFontWeight) {
            switch (xamlFontWeight.ToString()) {
                case "SemiBold":
                case "Bold":
                case "ExtraBold":
                    return true;
                default:
                    return false;
            }
        }

        public static bool GetFontItalic(System.Windows.FontStyle xamlFontStyle) {
            switch (xamlFontStyle.ToString()) {
                case "Italic":
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Returns a single style, with Bold ahead of Italic and Italic ahead of Underline, so a
        /// bold italic font gives Bold.
        /// </summary>
        public static System.Drawing.FontStyle GetFontStyle(Font font) {
            if (font.Bold) {
                return System.Drawing.FontStyle.Bold;
            }
            if (font.Italic) {
                return System.Drawing.FontStyle.Italic;
            }
            if (font.Underline) {
                return System.Drawing.FontStyle.Underline;
            }
            return System.Drawing.FontStyle.Regular;
        }

        public static bool GetTextDecoration(System.Windows.FontStyle xamlFontStyle) {
            switch (xamlFontStyle.ToString()) {
                case "Underline":
                    return true;
                default:
                    return false;
            }
        }

        public static System.Drawing.Color GetColor(this System.Windows.Media.Brush brush) {
            return System.Drawing.Color.Black;
        }

        /// <summary>
        /// The codes are Left 0, Center 1, Right 2 and Stretch 3; any other value falls back to 0.
        /// </summary>
        public static int GetAlignmentH(System.Windows.HorizontalAlignment alignment) {
            switch (alignment) {
                case System.Windows.HorizontalAlignment.Left:
                    return 0;
                case System.Windows.HorizontalAlignment.Right:
                    return 2;
                case System.Windows.HorizontalAlignment.Center:
                    return 1;
                case System.Windows.HorizontalAlignment.Stretch:
                    return 3;
            }
            return 0;
        }

        /// <summary>
        /// The codes are Top 4, Center 5, Bottom 6 and Stretch 3, the same code Stretch gets
        /// horizontally; any other value falls back to 5.
        /// </summary>
        public static int GetAlignmentV(System.Windows.VerticalAlignment alignment) {
            switch (alignment) {
                case System.Windows.VerticalAlignment.Center:
                    return 5;
                case System.Windows.VerticalAlignment.Top:
                    return 4;
                case System.Windows.VerticalAlignment.Bottom:
                    return 6;
                case System.Windows.VerticalAlignment.Stretch:
                    return 3;
            }
            return 5;
        }

        /// <summary>
        /// Adds the BorderType flag once for each side thicker than 0. For example, only Bottom and
        /// Left give BOTTOM_BORDER + LEFT_BORDER, and an all-zero thickness gives 0.
        /// </summary>
        public static int GetBorder(System.Windows.Thickness thickness) {
            int border = 0;
            if (thickness.Bottom > 0) {
                border += BorderType.BOTTOM_BORDER;
            }

            if (thickness.Left > 0) {
                border += BorderType.LEFT_BORDER;
            }

            if (thickness.Top > 0) {
                border += BorderType.TOP_BORDER;
            }

            if (thickness.Right > 0) {
                border += BorderType.RIGHT_BORDER;
            }
            return border;
        }

        /// <summary>
        /// Keeps one width, the last positive side in the order Bottom, Left, Right, Top.
        /// Thickness(1, 2, 3, 4) has Top 2, so 2 is converted to about 1.5.
        /// </summary>
        public static float GetBorderWidth(System.Windows.Thickness thickness) {
            double borderWidth = 0.0;
            if (thickness.Bottom > 0) {
                borderWidth = thickness.Bottom;
            }
            if (thickness.Left > 0) {
                borderWidth = thickness.Left;
            }
            if (thickness.Right > 0) {
                borderWidth = thickness.Right;
            }
            if (thickness.Top > 0) {
                borderWidth = thickness.Top;
            }

            return ConverToPdfDPI(borderWidth);
        }

        public static float GetFontSize(double xamlFontSize) {
			return DoubleToFloat(xamlFontSize);
        }

        /// <summary>
        /// Only a TransformGroup is searched, and only the first RotateTransform in it is used. A
        /// RotateTransform set directly, or any other kind of transform, gives 0.
        /// </summary>
        public static float GetRotationDegree(this System.Windows.Media.Transform renderTransform) {
            if (renderTransform == null) {
                return 0.0f;
            }

            var transformGroup = renderTransform as System.Windows.Media.TransformGroup;
            if (transformGroup == null) {
                return 0.0f;
            }

            foreach (var child in transformGroup.Children) {
                if (child is System.Windows.Media.RotateTransform) {
                    var rotateTransform = child as System.Windows.Media.RotateTransform;
                    // The angle is negated. For example, -90 becomes 90 and returns 90, and
                    // 0 stays 0 and is returned as it is.
                    float rotatedDegreeTmp = (float)(-rotateTransform.Angle);
                    // After negation, angles above 0 and up to 45 snap to 0, and angles above 45
                    // and below 135 snap to 90. All other angles pass through, so -30 gives 0,
                    // -100 gives 90, -180 gives 180 and 30 gives -30.
                    if (rotatedDegreeTmp > 0.0f && rotatedDegreeTmp <= 45.0f) {
                        return 0.0f;
                    }

                    if ((rotatedDegreeTmp > 45.0f && rotatedDegreeTmp <= 90.0f) || (rotatedDegreeTmp > 90.0f && rotatedDegreeTmp < 135.0f)) {
                        return 90.0f;
                    }

                    return rotatedDegreeTmp;
                }
            }

            return 0.0f;
        }

        public static float DoubleToFloat(double number) {
            float res = (float)((number / 37.7952766) * 28.3464567);

            if (float.IsNaN(res)) {
                return 0;
            }

            return res;
        }

        public static float ConverToPdfDPI(double value) {
            // 1 см = 37.7952766 пикселя WPF = 28.3464567 пункта PDF
            float res = (float)((value / 37.7952766) * 28.3464567);
            if (float.IsNaN(res)) {
                return 0;
            }

            return res;
        }

        public static float GetGridSize(GridLength gridLength) {
			return DoubleToFloat(gridLength.Value);
        }

        public static float GetUIElementTop(UIElement element) {
			// Canvas.GetTop gives NaN when no Canvas.Top is set, and DoubleToFloat turns that into
			// 0.
			return DoubleToFloat(Canvas.GetTop(element));
        }

        public static float GetUIElementLeft(UIElement element) {
			return DoubleToFloat(Canvas.GetLeft(element));
        }

        public static float GetUIElementTopInGrid(UIElement element, Grid parentGrid, int columnIndex, int rowIndex) {

            // Starts from the grid's Canvas.Top, then adds the heights of all rows above rowIndex
            // and the element's top margin. With a top of 10, rows of 20 and 30, rowIndex 2 and a
            // margin of 5, the sum is 65, about 48.75 in points.
            double top = Canvas.GetTop(parentGrid);

            for (int i = 0; i < rowIndex; i++) {
                top += parentGrid.RowDefinitions[i].Height.Value; 
            }

            // The element must be a TextBox, because for any other type the as cast yields null
            // and reading Margin throws NullReferenceException.
            top += (element as TextBox).Margin.Top;
            
            return DoubleToFloat(top);
        }

        public static float GetUIElementLeftInGrid(UIElement element, Grid parentGrid, int columnIndex, int rowIndex) {
            // Mirrors the top calculation, using the column widths before columnIndex and the left
            // margin; an unset Canvas.Left makes the sum NaN, which becomes 0.
            double left = Canvas.GetLeft(parentGrid);

            for (int i = 0; i < columnIndex; i++) {
                left += parentGrid.ColumnDefinitions[i].Width.Value;
            }

            left += (element as TextBox).Margin.Left;
            return DoubleToFloat(left);
        }
    }
}
