/*
 * Table element: a text box whose column widths and rows of cells are mutable lists that callers
 * fill directly.
 */
using System.Collections.Generic;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PrintableModel
{
	/// <summary>
	/// Таблица.
	/// </summary>
	public class Grid : TextBox
	{
		public IList<GridColumnDefinition> ColumnDefinitions
		{
			get { return _columnDefinitions; }
		}

		public IList<GridRow> Rows
		{
			get { return _rows; }
		}

		private readonly IList<GridColumnDefinition> _columnDefinitions = new List<GridColumnDefinition>();
		private IList<GridRow> _rows = new List<GridRow>();
	}
}
