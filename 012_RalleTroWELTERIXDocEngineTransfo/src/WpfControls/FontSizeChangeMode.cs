namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.WpfControls
{
    /// <summary>
    /// Тип/вариант изменения размера шрифта в сlass'e аттрибутов
    /// </summary>
    public enum FontSizeChangeMode
    {
        /// <summary>
        /// Без изменения размера шрифта. Отключен.
        /// </summary>
        None = 0,

        /// <summary>
        /// Изменение размера шрифта во всех ячейках
        /// </summary>
        InAllCells,

        /// <summary>
        /// Уменьшение шрифта таблицы, пока столбцы не вместят текст по ширине
        /// </summary>
        PerContainer,

        /// <summary>
        /// Уменьшение шрифта таблицы, пока строки не уместятся по высоте, при неизменных размерах таблицы
        /// </summary>
        DynamicFitWithTheSameTableSizes
    }
}
