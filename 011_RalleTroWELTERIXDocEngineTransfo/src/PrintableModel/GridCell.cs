using System.Collections.Generic;
using System.Drawing;
using System.Runtime.CompilerServices;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.PrintableModel
{
	/// <summary>
	/// Cells compare by reference, unlike the element classes, so two cells with equal settings
	/// stay distinct keys in hashed collections. Like Grid, the element properties get no defaults:
	/// colors are Color.Empty and sizes are 0.
	/// </summary>
	internal class GridCell : IGridCell
	{
		/// <summary>
		/// Способ отображения границ ячейки по умолчанию.
		/// </summary>
		public const GridCellBoundaries DefaultBoundaries = GridCellBoundaries.Right;

		/// <summary>
		/// Список элементов.
		/// </summary>
		public IList<IPrintableElement> Contents
		{
			get;
			private set;
		}

		/// <summary>
		/// Получает значение, указывающее, что текущий объект равен заданному объекту.
		/// </summary>
		public override bool Equals(object obj)
		{
			return ReferenceEquals(this, obj);
		}

		/// <summary>
		/// Возвращает хэш-код для текущего объекта.
		/// </summary>
		public override int GetHashCode()
		{
			// Identity hash, matching the reference Equals. It ignores every mutable property, so
			// changing a cell never moves it in a hashed collection.
			return RuntimeHelpers.GetHashCode(this);
		}

		/// <summary>
		/// Получает или задает способ отображения границ колонки таблицы.
		/// </summary>
		public GridCellBoundaries Boundaries
		{
			get;
			set;
		}

		/// <summary>
		/// Указывает, на сколько столбцов расширить ячейку.
		/// </summary>
		public int Colspan
		{
			get;
			set;
		}

		#region Constructors

		/// <summary>
		/// Создает экземпляр класса GridCell.
		/// </summary>
		public GridCell()
		{
			// One row and one column by default, so a cell covers only its own position.
			Rowspan = 1;
			Colspan = 1;
			// Same value as DefaultBoundaries; the two must be changed together.
			Boundaries = GridCellBoundaries.Right;
			Contents = new List<IPrintableElement>();
		}

		#endregion

		/// <summary>
		/// Указывает, на сколько строк расширить ячейку.
		/// </summary>
		public int Rowspan
		{
			get;
			set;
		}

		#region IGridCell implementation

		IEnumerable<IPrintableElement> IGridCell.Contents
		{
			get
			{
				return Contents;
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
