namespace RalleTro.WELTERIX.DocEngine.Transformation.PrintableModel
{
	/// <summary>
	/// Текст
	/// </summary>
	public class FixedTextBox : TextBox
	{
		private bool _dashEmptyCells;
		private FixedTextBoxCellRenderingStyle _cellRenderingStyle;

		/// <summary>
		/// Толщина линии
		/// </summary>
		protected float _cellborderwidth;
		/// <summary>
		/// Тип рамки ячейки
		/// </summary>
		protected int _cellborder;
		/// <summary>
		/// Параметры ячейки.
		/// </summary>
		protected System.Drawing.SizeF _CellSize = new System.Drawing.SizeF(5, 5);
		/// <summary>
		/// Цвет линии.
		/// </summary>
		protected System.Drawing.Color _cellbordercolor = System.Drawing.Color.Black;

		/// <summary>
		/// Значение строки.
		/// </summary>
		public new string Text
		{
			// This hides TextBox.Text but reads and writes the same _text field, so both see one
			// value.
			get { return _text; }
			set { _text = value; }
		}

		/// <summary>
		/// Прочерчивать границы пустых ячеек.
		/// </summary>
		public bool DashEmptyCells
		{
			get { return _dashEmptyCells; }
			set { _dashEmptyCells = value; }
		}

		/// <summary>
		/// Как именно нужно рендерить границы ячеек.
		/// </summary>
		public FixedTextBoxCellRenderingStyle CellRenderingStyle
		{
			get { return _cellRenderingStyle; }
			set { _cellRenderingStyle = value; }
		}

		/// <summary>
		/// Defaults to 5 by 5 per character cell.
		/// </summary>
		public System.Drawing.SizeF CellSize
		{
			get { return _CellSize; }
			set { _CellSize = value; }
		}

		public float CellBorderWidth
		{
			get { return _cellborderwidth; }
			set { _cellborderwidth = value; }
		}

		public System.Drawing.Color CellBorderColor
		{
			get { return _cellbordercolor; }
			set { _cellbordercolor = value; }
		}

		/// <summary>
		/// Holds BorderType flag values for each cell.
		/// </summary>
		public int CellBorder
		{
			get { return _cellborder; }
			set { _cellborder = value; }
		}

	}
}
