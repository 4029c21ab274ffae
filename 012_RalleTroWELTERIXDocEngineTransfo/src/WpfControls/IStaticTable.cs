using System.Windows.Controls;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.WpfControls
{
    /// <summary>
    /// Интерфейс статической таблицы
    /// </summary>
    public interface IStaticTable
    {
        /// <summary>
        /// Возвращает представление статических колонок
        /// </summary>
        StaticColumnCollection PrintableColumns { get;}

        /// <summary>
        /// Возвращает представление статичных строк
        /// </summary>
        StaticRowCollection PrintableRows { get;}

        /// <summary>
        /// Возвращает ячейку с заданными индексами строки и колонки
        /// </summary>
        /// <param name="row">indexes row</param>
        /// <param name="column">колонка</param>
        /// <returns>статичная ячейка</returns>
        StaticTableCell GetCell(int row, int column);
       
        /// <summary>
        /// Возвращает колекцию статических ячеек
        /// </summary>
        StaticCellCollection Cells { get;}
        
        /// <summary>
        /// Возвращает значение <see cref="StaticTable.ShowBorder" />
        /// </summary>
        bool ShowBorder { get;}

        /// <summary>
        /// Возвращает значение <see cref="StaticTable.ColumnWidthChange" />
        /// </summary>
        bool ColumnWidthChange {get;}

        /// <summary>
        /// Возвращает значение <see cref="StaticTable.RowHeightChange" />
        /// </summary>
        bool RowHeightChange {get;}

        /// <summary>
        /// Возвращает значение <see cref="StaticTable.FontSizeChangeMode" />
        /// </summary>
        FontSizeChangeMode FontSizeChangeMode { get;}

        /// <summary>
        /// Контейнер для уточнения экспорта в модель
        /// </summary>
        object TableMapsContainer { get; set;}

        /// <summary>
        /// Возвращает <see cref="StaticTable.PrintableCommonBorderWidth" />
        /// </summary>
        double PrintableCommonBorderWidth { get; }

        /// <summary>
        /// Устанавливает флаг, что статическая таблица обработана и не требуется повторно выводить её после динамической, если накладываются области
        /// </summary>
        bool TableAlreadyProcessed { set; }
    }
}
