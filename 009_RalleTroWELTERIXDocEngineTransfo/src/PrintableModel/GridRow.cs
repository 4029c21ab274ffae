/*
 * One table row: its height and the ordered list of cells that callers append to.
 */
using System.Collections.Generic;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PrintableModel
{
	public class GridRow
	{
		private float _height;

		public IList<GridCell> Cells
		{
			get { return _cells; }
		}

		public float Height
		{
			get { return _height; }
			set { _height = value; }
		}

		private IList<GridCell> _cells = new List<GridCell>();
	}
}
