/*
 * Turns a VulgarFraction control and its data string into three printable elements, in this order:
 * the left part as a fixed text line, the middle divider text as a simple text box, and the right
 * part as a fixed text line. The data is first split into the two parts, and GetFractionPartText
 * lays each part into the control's cell count. Every position is offset by the parent shift,
 * which is the dynamic location when one applies and the control's own printable location
 * otherwise.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.PrintableModel;
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage2.DynamicLocation;
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.WpfControls;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage2.PDFControls
{
    /// <summary>
    /// Класс для создания PdfVulgarFraction по VulgarFraction
    /// </summary>
    internal class PdfVulgarFractionCreator
    {
        /// <summary>
        /// TextBox элемент для создания PdfTextBox
        /// </summary>
        private IPdfTextBoxCreator PdfTextBoxCreator
        {
            get;
            set;
        }

        /// <summary>
        /// TextBox элемент для создания PdfFixedTextBox
        /// </summary>
        public IPdfFixedTextCreator PdfFixedTextCreator
        {
            get; set;
        }

        /// <summary>
        /// Класс для создания PdfVulgarFraction по VulgarFraction
        /// </summary>
        /// <param name="pdfTextBoxCreator">TextBox элемент для создания PdfTextBox</param>
        public PdfVulgarFractionCreator(IPdfTextBoxCreator pdfTextBoxCreator, IPdfFixedTextCreator pdfFixedTextCreator)
        {
            PdfTextBoxCreator = pdfTextBoxCreator;
            PdfFixedTextCreator = pdfFixedTextCreator;
        }

        /// <summary>
        /// Casts the control to VulgarFraction, so any other control type throws
        /// InvalidCastException here.
        /// </summary>
        public IList<IPrintableElement> CreatePrintableElement(Control xamlControl, string data, IElementDynamicLocationData dynamicLocationData)
        {
            var elements = new List<IPrintableElement>();
            var vulgarFraction = (VulgarFraction)xamlControl; //текущий объект VulgarFraction

            var parentShift = dynamicLocationData.ApplyDynamicLocation
                ? dynamicLocationData.DynamicLocation
                : vulgarFraction.PrintableLocation;

            string leftFractionPart;
            string rightFractionPart;

            // Null or empty data still produces all three elements, with both fraction parts
            // empty.
            if (String.IsNullOrEmpty(data))
            {
                leftFractionPart = "";
                rightFractionPart = "";
            }
            else
            {
                // в data содержатся обе части дроби (левая и правая)- надо их разделить
                var dividerIndex = -1;
                // A '.' takes precedence over '/', and only the first occurrence counts. "12/5"
                // splits into "12" and "5", while "3.5/2" splits at the dot into "3" and "5/2".
                if (data.Contains("."))
                {
                    dividerIndex = data.IndexOf('.');
                }
                else if (data.Contains("/"))
                {
                    dividerIndex = data.IndexOf('/');
                }

                // When there is no divider, or it sits at index 0, the whole string becomes the
                // left part: ".5" gives left ".5" and an empty right part.
                if (dividerIndex > 0)
                {
                    leftFractionPart = data.Substring(0, dividerIndex);
                    rightFractionPart = data.Substring(dividerIndex + 1, data.Length - dividerIndex - 1);
                }
                else
                {
                    leftFractionPart = data;
                    rightFractionPart = "";
                }
            }

            var pdfLeftText = GetFractionPartText(leftFractionPart, vulgarFraction.LeftColumnCount, vulgarFraction.LeftTextAlignment, vulgarFraction.EmptyFillerSymbol);
            // The left part is positioned from the parent shift alone, while the middle and right
            // parts add their own offsets to it.
            IFixedTextBox leftTextBox = PdfFixedTextCreator.CreateFixedTextBoxLine(xamlControl, pdfLeftText, parentShift);

            elements.Add(leftTextBox);

            #region вторая часть дроби (средняя линия)

            var middleFractionLineSize = new Size(vulgarFraction.PrintableMiddleWidth, vulgarFraction.PrintableCellSize.Height);

            var middleLocation = vulgarFraction.PrintableMiddleLocation;
            // For a parent shift of (10, 20) and a middle location of (40, 0), the divider is
            // placed at (50, 20). Its height is the cell height and its width is the printable
            // middle width.
            var middleFractionLineShift = new Point(middleLocation.X, vulgarFraction.PrintableMiddleLocation.Y);
            middleFractionLineShift.X += parentShift.X;
            middleFractionLineShift.Y += parentShift.Y;

            elements.Add(PdfTextBoxCreator.CreateSimpleTextBox(vulgarFraction.MiddleText, middleFractionLineShift,
                                                               middleFractionLineSize));

            #endregion вторая часть дроби (средняя линия)

            #region третья часть дроби

            var pdfRightText = GetFractionPartText(rightFractionPart, vulgarFraction.RightColumnCount, vulgarFraction.RightTextAlignment, vulgarFraction.EmptyFillerSymbol);
            var rightLocation = vulgarFraction.PrintableRightLocation;
            // Uses the same offset rule as the middle line, applied to the right part's location.
            var paritalFractionShift = new Point(rightLocation.X, vulgarFraction.PrintableRightLocation.Y);
            paritalFractionShift.X += parentShift.X;
            paritalFractionShift.Y += parentShift.Y;
            IFixedTextBox rightTextBox = PdfFixedTextCreator.CreateFixedTextBoxLine(xamlControl, pdfRightText, paritalFractionShift);
            elements.Add(rightTextBox);

            #endregion третья часть дроби

            return elements;
        }

        /// <summary>
        /// Высчитать значение части дроби 
        /// </summary>
        /// <param name="data">Значение полво данных</param>
        /// <param name="columnCount">Количество ячеек в части дроби</param>
        /// <param name="alignmentType">Выравние дроби</param>
        /// <param name="defaultCellCharacter">Символ-заполнитель ячеек</param>
        /// <returns>Вычисленное значение части дроби</returns>
        private string GetFractionPartText(string data, int columnCount, AlignmentType alignmentType, char defaultCellCharacter)
        {
            // Only Left and Right alignments are handled. Each asks TextHelper to lay the text
            // into one row of columnCount cells using the filler character, and that single row is
            // returned.
            string[] fractionForData = new string[1];
            switch (alignmentType)
            {
                case AlignmentType.Left:
                    fractionForData = TextHelper.DivideTextToRowsLeft(data, columnCount, 1, defaultCellCharacter);
                    break;
                case AlignmentType.Right:
                    fractionForData = TextHelper.DivideTextToRowsRight(data, columnCount, 1, defaultCellCharacter);
                    break;
            }
            return fractionForData[0];
        }
    }
}
