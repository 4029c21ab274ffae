using System.Collections.Generic;
using System.Drawing;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.PrintableModel
{
	/// <summary>
	/// Not derived from PrintableElement. The element properties are repeated here and no
	/// constructor sets their defaults, so colors start as Color.Empty and widths at 0. Equals is
	/// not overridden, so grids compare by reference.
	/// </summary>
	internal class Grid : IGrid
	{
		/// <summary>
		/// Список определений столбцов.
		/// </summary>
		public IList<IGridColumnDefinition> ColumnDefinitions
		{
			get;
			private set;
		}

		#region Constructors

		/// <summary>
		/// Создает экземпляр класса Grid.
		/// </summary>
		public Grid()
		{
			// Lists are created once and cannot be replaced; callers fill them in place.
			ColumnDefinitions = new List<IGridColumnDefinition>();
			Rows = new List<IGridRow>();
		}

		#endregion

		/// <summary>
		/// Получает строки таблицы.
		/// </summary>
		public IList<IGridRow> Rows
		{
			get;
			private set;
		}

		#region IGrid implementation

		IEnumerable<IGridColumnDefinition> IGrid.ColumnDefinitions
		{
			get
			{
				// The interface hands out the same lists as enumerables, so changes made through
				// Rows or ColumnDefinitions show there too.
				return ColumnDefinitions;
			}
		}

		IEnumerable<IGridRow> IGrid.Rows
		{
			get
			{
				return Rows;
			}
		}

		#region Implementation of IPrintableElement

		/// <summary>
		/// Получает или задает координату левого ребра элемента в миллиметрах.
		/// </summary>
		public float Left
		{
			get;
			set;
		}

		/// <summary>
		/// Получает или задает координату верхнего ребра элемента в миллиметрах.
		/// </summary>
		public float Top
		{
			get;
			set;
		}

		/// <summary>
		/// Получает или задает ширину элемента в миллиметрах.
		/// </summary>
		public float Width
		{
			get;
			set;
		}

		/// <summary>
		/// Получает или задает высоту элемента в миллиметрах.
		/// </summary>
		public float Height
		{
			get;
			set;
		}

		/// <summary>
		/// Получает или задает значение, определяющий тип границы для прямоугольника.
		/// </summary>
		public int Border
		{
			get;
			set;
		}

		/// <summary>
		/// Получает или задает цвет, которым обрамляется прямоугольник (в случае повернутой фигуры).
		/// </summary>
		public Color SurroundColor
		{
			get;
			set;
		}

		/// <summary>
		/// Получает или задает цвет рамки прямоугольника.
		/// </summary>
		public Color BorderColor
		{
			get;
			set;
		}

		/// <summary>
		/// Получает ширину границ прямоугольника.
		/// </summary>
		public float BorderWidth
		{
			get;
			set;
		}

		/// <summary>
		/// Получает цвет заливки прямоугольника.
		/// </summary>
		public Color FillColor
		{
			get;
			set;
		}

		/// <summary>
		/// Получает признак того, будет ли прямоугольник залит FillColor.
		/// </summary>
		public bool Filled
		{
			get;
			set;
		}

		/// <summary>
		/// Получает или задает угол поворота содержимого ячейки таблицы.
		/// </summary>
		public float RotationDegree
		{
			get;
			set;
		}

		#endregion

		#endregion
	}
}
