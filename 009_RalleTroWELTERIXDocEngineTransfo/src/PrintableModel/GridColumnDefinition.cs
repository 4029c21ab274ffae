/*
 * Holds the width of one table column.
 */
namespace RalleTro.WELTERIX.DocEngine.Transformation.PrintableModel
{
	public class GridColumnDefinition
	{
		private float _width;

		public float Width
		{
			get { return _width; }
			set { _width = value; }
		}
	}
}
