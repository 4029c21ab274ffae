using System.Drawing;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.PrintableModel
{
	// ReSharper disable once InconsistentNaming
	class Rectangle : PrintableElement, IRectangle
	{
		/// <summary>
		/// Получает или задает значение, определяющий тип границы для прямоугольника.
		/// </summary>
		public int Border
		{
			get;
			set;
		}

		protected bool Equals(Rectangle other)
		{
			// Equal only when every border, fill and rotation setting matches, as well as position
			// and size. Floats compare exactly.
			return Border == other.Border && SurroundColor.Equals(other.SurroundColor) && BorderColor.Equals(other.BorderColor) && BorderWidth == other.BorderWidth && FillColor.Equals(other.FillColor) && Filled.Equals(other.Filled) && RotationDegree == other.RotationDegree && base.Equals(other);
		}

		public override bool Equals(object obj)
		{
			if (ReferenceEquals(null, obj))
			{
				return false;
			}
			if (ReferenceEquals(this, obj))
			{
				return true;
			}
			if (obj.GetType() != GetType())
			{
				return false;
			}
			return Equals((Rectangle)obj);
		}

		public override int GetHashCode()
		{
			unchecked
			{
				int hashCode = base.GetHashCode();
				hashCode = (hashCode * 397) ^ Border;
				hashCode = (hashCode * 397) ^ SurroundColor.GetHashCode();
				hashCode = (hashCode * 397) ^ BorderColor.GetHashCode();
				hashCode = (hashCode * 397) ^ BorderWidth.GetHashCode();
				hashCode = (hashCode * 397) ^ FillColor.GetHashCode();
				hashCode = (hashCode * 397) ^ Filled.GetHashCode();
				hashCode = (hashCode * 397) ^ RotationDegree.GetHashCode();
				return hashCode;
			}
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
		/// Создает экземпляр класса Rectangle с настройками по умолчанию.
		/// </summary>
		public Rectangle()
		{
			// Defaults are a white fill and surround and a black border of width 1. Filled is
			// false, Border is 0 and rotation is 0 until set. TextBox and Image inherit these
			// defaults.
			FillColor = Color.White;
			BorderWidth = 1;
			BorderColor = Color.Black;
			SurroundColor = Color.White;
		}

		/// <summary>
		/// Получает или задает угол поворота содержимого ячейки таблицы.
		/// </summary>
		public float RotationDegree
		{
			get;
			set;
		}
	}
}
