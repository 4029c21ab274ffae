namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.WpfControls
{
    /// <summary>
    /// Тип (значения) ориентации flip-flop-control'a
    /// </summary>
    public enum Orientation
    {
        /// <summary>
        /// The values are not sequential. Casting to int gives 0, -90 or 90, not an index.
        /// </summary>
        Horizontal = 0,
        Vertical = -90,
        VerticalReverce = 90
    }
}
