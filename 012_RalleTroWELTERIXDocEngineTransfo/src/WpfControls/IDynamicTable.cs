using System.Windows;
using System.Windows.Controls;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.WpfControls
{
    /// <summary>
    /// Интерфейс для <see cref="DynamicTable" />
    /// </summary>
    public interface IDynamicTable : IPrintableBindingInfo
    {
        /// <summary>
        /// Возвращает динамические столбцы
        /// </summary>
        DynamicColumnCollection PrintableColumns { get;}

        /// <summary>
        /// Возвращает высоту строки по умолчанию
        /// </summary>
        double PrintableDefaultRowHeight { get; }

        /// <summary>
        /// Возвращает ячейку для выбранной колонки
        /// </summary>
        /// <param name="column">колонка</param>
        /// <returns>ячейка</returns>
        DynamicTableCell GetCell(int column);

        /// <summary>
        /// Возвращает набор статических строк, расположенных в верхней части таблицы
        /// </summary>
        StaticRowCollection HeaderRows { get; }

        /// <summary>
        /// Возвращает набор статических строк, расположенных в нижней части таблицы
        /// </summary>
        StaticRowCollection FooterRows { get; }

        /// <summary>
        /// Возвращает число статических строк, расположенных в верхней части таблицы
        /// </summary>
        int HeaderRowCount { get;}

        /// <summary>
        /// Возвращает число статических строк, расположенных в нижней части таблицы
        /// </summary>
        int FooterRowCount { get; }

        /// <summary>
        /// Возвращает статическую ячейку по заданию индекса строки и столбца
        /// </summary>
        /// <param name="row">строка</param>
        /// <param name="column">столбец</param>
        /// <returns>статическая ячейка из верхней части таблицы</returns>
        StaticTableCell GetHeaderCell(int row, int column);

        /// <summary>
        /// Возвращает статическую ячейку по заданию индекса строки и столбца
        /// </summary>
        /// <param name="row">строка</param>
        /// <param name="column">столбец</param>
        /// <returns>статическая ячейка из нижней части таблицы</returns>
        StaticTableCell GetFooterCell(int row, int column);
        
        /// <summary>
        /// Возвращает набор статических ячеек верхней части таблицы
        /// </summary>
        StaticCellCollection HeaderCells { get; }

        /// <summary>
        /// Возвращает набор статических ячеек нижней части таблицы
        /// </summary>
        StaticCellCollection FooterCells { get; }
        
        /// <summary>
        /// Возвращает высоту статической верхней части таблицы
        /// </summary>
        double PrintableHeaderHeight { get; }

        /// <summary>
        /// Возвращает высоту статической нижней части таблицы
        /// </summary>
        double PrintableFooterHeight { get; }

        /// <summary>
        /// Возвращает размер таблицы на additional-страницах
        /// </summary>
        Size PrintableSizeOnAdditionalPage { get;}

        /// <summary>
        /// Возвращает точку отсчета на additional-страницах
        /// </summary>
        Point PrintableLocationOnAdditionalPage { get; }

        /// <summary>
        /// Возвращает значение <see cref="DynamicTable.RepeatHeader" />
        /// </summary>
        bool RepeatHeader { get; }

        /// <summary>
        /// Возвращает значение <see cref="DynamicTable.ShowBorder" />
        /// </summary>
        bool ShowBorder { get;}

        /// <summary>
        /// Возвращает значение <see cref="DynamicTable.ColumnWidthChange" />
        /// </summary>
        bool ColumnWidthChange { get; }

        /// <summary>
        /// Возвращает значение <see cref="DynamicTable.RowHeightChange" />
        /// </summary>
        bool RowHeightChange { get; }

        /// <summary>
        /// Возвращает значение <see cref="DynamicTable.FontSizeChangeMode" />
        /// </summary>
        FontSizeChangeMode FontSizeChangeMode { get; }

        /// <summary>
        /// Возвращает значение <see cref="DynamicTable.HeaderFontSizeChange" />
        /// </summary>
        bool HeaderFontSizeChange { get; }

        /// <summary>
        /// Возвращает значение <see cref="DynamicTable.FooterFontSizeChange" />
        /// </summary>
        bool FooterFontSizeChange { get; }

        /// <summary>
        /// Контейнер для уточнения экспорта
        /// </summary>
        object TableMapsContainer { get; set; }

        /// <summary>
        /// Возвращает значение <see cref="DynamicTable.MinimumDynamicRowCount" />
        /// </summary>
        int MinimumDynamicRowCount { get; }

        /// <summary>
        /// Возвращает <see cref="StaticTable.PrintableCommonBorderWidth" />
        /// </summary>
        double PrintableCommonBorderWidth { get; }

        /// <summary>
        /// Возвращает значение <see cref="DynamicTable.AllowSeparateStaticRows" />
        /// </summary>
        bool AllowSeparateStaticRows { get; }

        /// <summary>
        /// Возвращает значение <see cref="DynamicTable.FullExportOnFirstPage" />
        /// </summary>
        bool FullExportOnFirstPage { get; }
    }
}
