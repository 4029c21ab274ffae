namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.WpfControls
{
    /// <summary>
    /// Представляет единицы измерения.
    /// </summary>
    public enum LengthUnit
    {
        /// <summary>
        /// Точки, пиксели
        /// </summary>
        Pixel = 0,
        /// <summary>
        /// Миллиметры
        /// </summary>
        Millimeter = 1,
        /// <summary>
        /// Сантиметры
        /// </summary>
        Centimeter = 2,
        /// <summary>
        /// Дюймы
        /// </summary>
        Inch = 3
    }
}
