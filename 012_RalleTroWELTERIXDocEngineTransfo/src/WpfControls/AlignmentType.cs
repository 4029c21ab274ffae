namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.WpfControls
{
    /// <summary>
    /// Тип (значение) выравнивания control' a
    /// </summary>
    public enum AlignmentType
    {
        /// <summary>
        /// Members start at 1, so an unset AlignmentType field (0) matches neither member.
        /// </summary>
        Left = 1,
        Right = 2,
    }
}
