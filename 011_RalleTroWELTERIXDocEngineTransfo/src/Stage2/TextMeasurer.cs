using System;
using System.Collections.Generic;
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage3;
using Font = RalleTro.WELTERIX.DocEngine.Transformation.PDF.PrintableModel.Font;
using Size = System.Windows.Size;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage2
{
    /// <summary>
    /// Измеряет текст так, как его выводит stage 3: шрифтом из PDFFontFactory, в ячейке таблицы
    /// с переносом по пробелам и межстрочным интервалом, равным размеру шрифта.
    /// </summary>
    internal static class TextMeasurer
    {
        private static readonly char[] WordSeparators = { ' ', '\t', '\r', '\n' };

        internal const float MinFontSize = 1f;

        internal const float FontSizeStep = 0.5f;

        /// <summary>
        /// Ширина самого длинного слова текста (0 для пустого текста)
        /// </summary>
        internal static double GetMaxWordWidth(string text, Font font, out string longestWord)
        {
            longestWord = string.Empty;
            double maxWidth = 0;
            var baseFont = PDFFontFactory.GetFont(font);
            foreach (var word in (text ?? string.Empty).Split(WordSeparators, StringSplitOptions.RemoveEmptyEntries))
            {
                double width = baseFont.GetWidthPoint(word, font.Size);
                if (width > maxWidth)
                {
                    maxWidth = width;
                    longestWord = word;
                }
            }

            return maxWidth;
        }

        /// <summary>
        /// Высота текста, перенесенного по ширине width
        /// </summary>
        internal static double GetTextInBoxHeight(string text, Font font, double width)
        {
            return WrapText(text, font, (float)width, (float)width).Count * font.Size;
        }

        /// <summary>
        /// Наибольший размер шрифта, не больше исходного, при котором текст помещается в size
        /// </summary>
        public static float GetScaledFontSize(this string text, Font font, Size size)
        {
            float fontSize = font.Size;
            if (string.IsNullOrEmpty(text))
            {
                return fontSize;
            }

            while (fontSize - FontSizeStep >= MinFontSize &&
                   GetTextInBoxHeight(text, Font.ChangeSize(font, fontSize), size.Width) > size.Height)
            {
                fontSize -= FontSizeStep;
            }

            return fontSize;
        }

        /// <summary>
        /// Разбивает текст на строки: первая шириной firstLineWidth, остальные lineWidth. Перенос
        /// по пробелам и концам строк; слово шире строки разбивается по символам.
        /// </summary>
        internal static IList<string> WrapText(string text, Font font, float firstLineWidth, float lineWidth)
        {
            var baseFont = PDFFontFactory.GetFont(font);
            var lines = new List<string>();
            foreach (var paragraph in (text ?? string.Empty).Replace("\r\n", "\n").Split('\n'))
            {
                string line = string.Empty;
                foreach (var word in paragraph.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    string candidate = line.Length == 0 ? word : line + " " + word;
                    float width = lines.Count == 0 ? firstLineWidth : lineWidth;
                    if (baseFont.GetWidthPoint(candidate, font.Size) <= width)
                    {
                        line = candidate;
                        continue;
                    }

                    if (line.Length > 0)
                    {
                        lines.Add(line);
                        width = lineWidth;
                    }

                    line = word;
                    // Слово шире строки переносится по символам (не меньше одного символа в строке).
                    while (line.Length > 1 && baseFont.GetWidthPoint(line, font.Size) > width)
                    {
                        int length = line.Length - 1;
                        while (length > 1 && baseFont.GetWidthPoint(line.Substring(0, length), font.Size) > width)
                        {
                            length--;
                        }

                        lines.Add(line.Substring(0, length));
                        line = line.Substring(length);
                        width = lineWidth;
                    }
                }

                lines.Add(line);
            }

            return lines;
        }
    }
}
