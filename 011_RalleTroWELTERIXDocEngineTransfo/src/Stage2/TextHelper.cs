using System;
using System.Collections.Generic;
using System.Linq;
using Font = RalleTro.WELTERIX.DocEngine.Transformation.PDF.PrintableModel.Font;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage2
{
    /// <summary>
    /// Результат разбиения текста на строки: строки и шрифт, если для размещения текста его
    /// пришлось уменьшить (иначе null).
    /// </summary>
    internal class DivideTextToRowsResult
    {
        public string[] Rows { get; set; }

        public Font Font { get; set; }
    }

    /// <summary>
    /// Разбиение текста на строки печатных элементов
    /// </summary>
    internal static class TextHelper
    {
        /// <summary>
        /// Текст по ячейкам слева направо, строка за строкой; лишний текст отбрасывается, пустые
        /// ячейки в конце заполняются символом-заполнителем.
        /// </summary>
        internal static string[] DivideTextToRowsLeft(string data, int columnCount, int rowCount, char defaultCellCharacter)
        {
            return DivideToCells(Cut(data, columnCount * rowCount).PadRight(columnCount * rowCount, defaultCellCharacter), columnCount, rowCount);
        }

        /// <summary>
        /// Текст прижат к последней ячейке; лишний текст отбрасывается, пустые ячейки в начале
        /// заполняются символом-заполнителем.
        /// </summary>
        internal static string[] DivideTextToRowsRight(string data, int columnCount, int rowCount, char defaultCellCharacter)
        {
            return DivideToCells(Cut(data, columnCount * rowCount).PadLeft(columnCount * rowCount, defaultCellCharacter), columnCount, rowCount);
        }

        /// <summary>
        /// Разбивает текст на rowCount строк: первая шириной firstRowWidth, остальные rowWidth.
        /// Если текст не помещается и scaleText, шрифт уменьшается; то, что не поместилось, остается
        /// в последней строке.
        /// </summary>
        internal static DivideTextToRowsResult DivideTextToRows(string data, int rowCount, float firstRowWidth, float rowWidth, Font font, bool scaleText)
        {
            var result = new DivideTextToRowsResult();
            IList<string> lines = TextMeasurer.WrapText(data, font, firstRowWidth, rowWidth);
            if (scaleText && lines.Count > rowCount)
            {
                float fontSize = font.Size;
                while (lines.Count > rowCount && fontSize - TextMeasurer.FontSizeStep >= TextMeasurer.MinFontSize)
                {
                    fontSize -= TextMeasurer.FontSizeStep;
                    result.Font = Font.ChangeSize(font, fontSize);
                    lines = TextMeasurer.WrapText(data, result.Font, firstRowWidth, rowWidth);
                }
            }

            var rows = new string[Math.Max(rowCount, 1)];
            for (int i = 0; i < rows.Length; i++)
            {
                rows[i] = i < lines.Count ? lines[i] : string.Empty;
            }

            if (lines.Count > rows.Length)
            {
                rows[rows.Length - 1] = string.Join(" ", lines.Skip(rows.Length - 1));
            }

            result.Rows = rows;
            return result;
        }

        private static string Cut(string data, int length)
        {
            data = data ?? string.Empty;
            return data.Length > length ? data.Substring(0, length) : data;
        }

        private static string[] DivideToCells(string text, int columnCount, int rowCount)
        {
            var rows = new string[rowCount];
            for (int i = 0; i < rowCount; i++)
            {
                rows[i] = text.Substring(i * columnCount, columnCount);
            }

            return rows;
        }
    }
}
