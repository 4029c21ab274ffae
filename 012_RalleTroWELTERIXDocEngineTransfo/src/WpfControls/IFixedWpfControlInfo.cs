using System.Windows;
using System.Windows.Controls;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.WpfControls
{
    /// <summary>
    /// Представляет информацию о параметрах геометрического расположения control'a.
    /// </summary>
    public interface IFixedWpfControlInfo
    {
        /// <summary>
        /// Возвращает размер ячейки в системе координат файла
        /// </summary>
        Size PrintableCellSize
        {
            // Size of one character cell, already in file coordinates.
            get;
        }

        /// <summary>
        /// Возвращает вертикальный промежуток между ячейками с учётом коэфициента
        /// </summary>
        double PrintableVerticalCellGap
        {
            // Added between cell rows, in file coordinates. VulgarFraction always returns 0.
            get;
        }

        /// <summary>
        /// Возвращает горизонтальный промежуток между ячейками с учётом коэфициента
        /// </summary>
        double PrintableHorizontalCellGap
        {
            // Added between cells within a row, in file coordinates. VulgarFraction always returns
            // 0.
            get;
        }

        /// <summary>
        /// Возвращает ширину бордюра ячейки в системе координат файла
        /// </summary>
        double PrintableBorderWidth
        {
            // In the same file coordinates as PrintableCellSize.
            get;
        }
    }
}
