using System.Collections.Generic;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.PrintableModel
{
	internal class GridRow : IGridRow
	{
		/// <summary>
		/// Список элементов.
		/// </summary>
		public IList<IGridCell> Cells
		{
			get;
			private set;
		}

		#region Constructors

		/// <summary>
		/// Создает экземпляр класса GridRow.
		/// </summary>
		public GridRow()
		{
			// Created once with a private setter. Cells are added to this list in place, and
			// IGridRow.Cells returns the same list.
			Cells = new List<IGridCell>();
		}

		#endregion

		/// <summary>
		/// Получает или задает высоту строки таблицы в миллиметрах.
		/// </summary>
		public float Height
		{
			get;
			set;
		}

		#region IGridRow implementation

		IEnumerable<IGridCell> IGridRow.Cells
		{
			get
			{
				return Cells;
			}
		}
		#endregion
	}
}
