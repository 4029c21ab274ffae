using System;
using System.Drawing;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.PrintableModel
{
	internal class FixedTextBox : TextBox, IFixedTextBox
	{
		/// <summary>
		/// Получает или задает размер сетки.
		/// </summary>
		public SizeF CellSize
		{
			get;
			set;
		}

		/// <summary>
		/// Получает или задает ширину линий сетки.
		/// </summary>
		public float CellBorderWidth
		{
			get;
			set;
		}

		/// <summary>
		/// Получает или задает цвет линий сетки.
		/// </summary>
		public Color CellBorderColor
		{
			get;
			set;
		}


		protected bool Equals(FixedTextBox other)
		{
			// Adds the grid settings to the text box comparison. The hash code uses the same four
			// values, so both must change together.
			return CellSize.Equals(other.CellSize) && CellBorderWidth == other.CellBorderWidth && CellBorderColor.Equals(other.CellBorderColor) && CellBorder.Equals(other.CellBorder) && base.Equals(other);
		}

		public override bool Equals(object obj)
		{
			if (ReferenceEquals(null, obj)) return false;
			if (ReferenceEquals(this, obj)) return true;
			if (obj.GetType() != GetType()) return false;
			return Equals((FixedTextBox)obj);
		}

		public override int GetHashCode()
		{
			unchecked
			{
				int hashCode = base.GetHashCode();
				hashCode = (hashCode * 397) ^ CellSize.GetHashCode();
				hashCode = (hashCode * 397) ^ CellBorderWidth.GetHashCode();
				hashCode = (hashCode * 397) ^ CellBorderColor.GetHashCode();
				hashCode = (hashCode * 397) ^ CellBorder;
				return hashCode;
			}
		}

		#region Constructors
		/// <summary>
		/// Создает экземпляр класса FixedTextBox с настройками по умолчанию.
		/// </summary>
		public FixedTextBox()
		{
			CellBorderColor = Color.Black;
			// The default cell grid is 5 by 5 with black lines. CellBorderWidth and CellBorder
			// start at 0.
			CellSize = new SizeF(5, 5);
		}

		#endregion

		/// <summary>
		/// Получает или задает границы сетки.
		/// </summary>
		public int CellBorder
		{
			get;
			set;
		}
	}
}
