/*
 * Integer alignment codes held as int constants rather than an enum, so any int property can carry
 * them; -1 marks undefined, and 0 to 8 each name a distinct alignment.
 */
namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.PrintableModel
{
    public static class TextAlignment
    {
        public const int ALIGN_UNDEFINED = -1;
        public const int ALIGN_LEFT = 0;
        public const int ALIGN_CENTER = 1;
        public const int ALIGN_RIGHT = 2;
        public const int ALIGN_JUSTIFIED = 3;
        public const int ALIGN_TOP = 4;
        public const int ALIGN_MIDDLE = 5;
        public const int ALIGN_BOTTOM = 6;
        public const int ALIGN_BASELINE = 7;
        public const int ALIGN_JUSTIFIED_ALL = 8;
    }
}
