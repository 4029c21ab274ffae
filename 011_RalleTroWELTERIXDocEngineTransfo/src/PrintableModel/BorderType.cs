/*
 * Integer flags for the sides of a border, combined by bitwise or.
 */
namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.PrintableModel
{
    public static class BorderType
    {
        public const int UNDEFINED = -1;
        public const int NO_BORDER = 0;
        /// <summary>
        /// BOX is all four sides together: 1 + 2 + 4 + 8 = 15.
        /// </summary>
        public const int BOX = 15;
        public const int TOP_BORDER = 1;
        public const int BOTTOM_BORDER = 2;
        public const int LEFT_BORDER = 4;
        public const int RIGHT_BORDER = 8;
    }
}
