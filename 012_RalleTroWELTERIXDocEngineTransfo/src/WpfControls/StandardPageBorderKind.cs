namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.WpfControls
{
    /// <summary>
    /// Создание элемента <c>StandardBorder</c> в элементе <c>Page</c> internal'ой модели
    /// </summary>
    public enum StandardPageBorderKind
    {
        /// <summary>
        /// Не создаётся элемент <c>StandardBorder</c>
        /// </summary>
        None = 0,

        /// <summary>
        /// Создание элемента <c>StandardBorder</c> до конца формы с тремя закрашенными прямоугольниками. (добавление двух <c>BorderPart</c>)
        /// </summary>
        FourFilledRectangles,

        /// <summary>
        /// Создание элемента <c>StandardBorder</c> до конца формы с тремя закрашенными прямоугольниками и оттененной вертикальной линией. (добавление трех <c>BorderPart</c>)
        /// </summary>
        FourFilledRectanglesWithBorder,

        /// <summary>
        /// Создание элемента <c>StandardBorder</c> до конца формы с тремя закрашенными прямоугольниками и оттененными горизонтальными линиями. (добавление трех <c>BorderPart</c>)
        /// </summary>
        FourFilledRectanglesWithBorderHorizontal,

        /// <summary>
        /// Создание элемента <c>StandardBorder</c> до конца формы с тремя закрашенными прямоугольниками и двойными линиями. (добавление пяти <c>BorderPart</c>)
        /// </summary>
        FourFilledRectanglesWithDualBorder,

        // The names stage 2 reads the same four kinds by.
        FourFilledRectanglesVertical = FourFilledRectangles,
        OneBorderFourAdditionalHoles = FourFilledRectanglesWithBorder,
        OneBorderFourAdditionalHolesHorizontal = FourFilledRectanglesWithBorderHorizontal,
        DualBorderFourAdditionalHoles = FourFilledRectanglesWithDualBorder
    }
}
