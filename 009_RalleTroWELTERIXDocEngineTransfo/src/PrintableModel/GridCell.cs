/*
 * Table cell that is itself a text box and can also hold nested printable elements. It carries
 * border sides, its own background image, and column and row spans that start at 1.
 */
using System.Collections.Generic;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PrintableModel
{
	public class GridCell : TextBox
	{
		public IList<PrintableElement> Contents
		{
			get { return _contents; }
		}

		public GridCellBoundaries Boundaries
		{
			get { return _boundaries; }
			set { _boundaries = value; }
		}

		/// <summary>
		/// Hides TextBox.BGImage with a separate field, so code holding the cell as a TextBox reads
		/// and writes a different image.
		/// </summary>
		public new System.Drawing.Image BGImage
		{
			get { return _bg_image; }
			set { _bg_image = value; }
		}

		public int Colspan
		{
			get { return _colspan; }
			set { _colspan = value; }
		}

		public int Rowspan
		{
			get { return _rowspan; }
			set { _rowspan = value; }
		}

		public const GridCellBoundaries DefaultBoundaries = GridCellBoundaries.Right;

		protected System.Drawing.Image _bg_image;

		private readonly IList<PrintableElement> _contents = new List<PrintableElement>();
		private GridCellBoundaries _boundaries = GridCellBoundaries.Right;
		protected int _colspan = 1;
		protected int _rowspan = 1;
	}
}
