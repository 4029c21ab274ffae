/*
 * Integer border codes where each side is a separate bit, so sides combine with bitwise OR.
 */
namespace RalleTro.WELTERIX.DocEngine.Transformation.PrintableModel
{
	public static class BorderType
	{
		public const int UNDEFINED = -1;
		public const int NO_BORDER = 0;
		/// <summary>
		/// BOX is 1|2|4|8, all four sides together.
		/// </summary>
		public const int BOX = 15;
		public const int TOP_BORDER = 1;
		public const int BOTTOM_BORDER = 2;
		public const int LEFT_BORDER = 4;
		public const int RIGHT_BORDER = 8;
	}
}
