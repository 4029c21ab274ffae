using System.Drawing;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.PrintableModel
{
	// ReSharper disable once InconsistentNaming
	class Line : PrintableElement, ILine
	{
		/// <summary>
		/// Получает или задает координаты точки, в которой начинается линия.
		/// </summary>
		public PointF Start
		{
			get;
			set;
		}

		/// <summary>
		/// Получает или задает координаты точки, в которой заканчивается линия.
		/// </summary>
		public PointF End
		{
			get;
			set;
		}

		protected bool Equals(Line other)
		{
			// Start and End are compared in addition to the base position and size. Those are
			// stored separately and are not derived from the end points.
			return Start.Equals(other.Start) && End.Equals(other.End) && Border == other.Border && LineColor.Equals(other.LineColor) && LineWidth == other.LineWidth && base.Equals(other);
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
			return Equals((Line)obj);
		}

		public override int GetHashCode()
		{
			unchecked
			{
				int hashCode = base.GetHashCode();
				hashCode = (hashCode * 397) ^ Start.GetHashCode();
				hashCode = (hashCode * 397) ^ End.GetHashCode();
				hashCode = (hashCode * 397) ^ Border;
				hashCode = (hashCode * 397) ^ LineColor.GetHashCode();
				hashCode = (hashCode * 397) ^ LineWidth.GetHashCode();
				return hashCode;
			}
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
		/// Получает или задает цвет линии.
		/// </summary>
		public Color LineColor
		{
			get;
			set;
		}

		/// <summary>
		/// Создает экземпляр класса с настройками по умолчанию.
		/// </summary>
		public Line()
		{
			// The default line is black and 1 wide; Border starts at 0.
			LineWidth = 1;
			LineColor = Color.Black;
		}

		/// <summary>
		/// Получает или задает ширину линии в миллиметрах.
		/// </summary>
		public float LineWidth
		{
			get;
			set;
		}
	}
}
