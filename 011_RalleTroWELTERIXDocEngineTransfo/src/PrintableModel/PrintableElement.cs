namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.PrintableModel
{
	/// <summary>
	/// Базовый класс для элемента печатной формы.
	/// </summary>
	internal abstract class PrintableElement : IPrintableElement
	{
		protected bool Equals(PrintableElement other)
		{
			// Exact float comparison: 10.0 and 10.000001 differ. NaN never equals itself, so an
			// element with a NaN coordinate equals only itself, through the reference check.
			return Left == other.Left && Top == other.Top && Width == other.Width && Height == other.Height;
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
			// Exact type match is required, so a TextBox never equals a Rectangle with the same
			// fields.
			if (obj.GetType() != GetType())
			{
				return false;
			}
			return Equals((PrintableElement)obj);
		}

		public override int GetHashCode()
		{
			unchecked
			{
				int hashCode = Left.GetHashCode();
				hashCode = (hashCode * 397) ^ Top.GetHashCode();
				hashCode = (hashCode * 397) ^ Width.GetHashCode();
				hashCode = (hashCode * 397) ^ Height.GetHashCode();
				return hashCode;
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

		#endregion
	}
}
