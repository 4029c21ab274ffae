using System;
using System.Drawing;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.PrintableModel
{
	// ReSharper disable once InconsistentNaming
	class TextBox : Rectangle, ITextBox
	{
		#region Constructors

		/// <summary>
		/// Создает экземпляр класса TextBox с настройками по умолчанию.
		/// </summary>
		public TextBox()
		{
			// All four padding values are 2 mm. RectangleF only carries the four numbers here.
			Paddings = new RectangleF(2, 2, 2, 2);
			// Both alignments start at -1. Text, Font and FontColor stay unset: null, null and
			// Color.Empty.
			TextAlignmentV = TextAlignment.ALIGN_UNDEFINED;
			TextAlignmentH = TextAlignment.ALIGN_UNDEFINED;
		}
		#endregion

		protected bool Equals(TextBox other)
		{
			// Text is compared ordinally and Font by value. Rectangle settings and position are
			// checked by the base class.
			return string.Equals(Text, other.Text, StringComparison.Ordinal) && FontColor.Equals(other.FontColor) && TextAlignmentH == other.TextAlignmentH && TextAlignmentV == other.TextAlignmentV && Paddings.Equals(other.Paddings) && Equals(Font, other.Font) && base.Equals(other);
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
			return Equals((TextBox)obj);
		}

		public override int GetHashCode()
		{
			unchecked
			{
				int hashCode = base.GetHashCode();
				hashCode = (hashCode * 397) ^ (Text != null ? Text.GetHashCode() : 0);
				hashCode = (hashCode * 397) ^ FontColor.GetHashCode();
				hashCode = (hashCode * 397) ^ TextAlignmentH;
				hashCode = (hashCode * 397) ^ TextAlignmentV;
				hashCode = (hashCode * 397) ^ Paddings.GetHashCode();
				hashCode = (hashCode * 397) ^ (Font != null ? Font.GetHashCode() : 0);
				return hashCode;
			}
		}

		#region Properties
		/// <summary>
		/// Получает текст ячейки.
		/// </summary>
		public string Text
		{
			get;
			set;
		}

		/// <summary>
		/// Получает цвет шрифта ячейки.
		/// </summary>
		public Color FontColor
		{
			get;
			set;
		}

		/// <summary>
		/// Получает способ горизонтального выравнивания автоматически переносимого текста внутри ячейки.
		/// </summary>
		/// <remarks>Для неавтоматического переноса по словам данное значение игнорируется.</remarks>
		public int TextAlignmentH
		{
			get;
			set;
		}

		/// <summary>
		/// Получает способ вертикального выравнивания автоматически переносимого текста внутри ячейки.
		/// </summary>
		/// <remarks>Для неавтоматического переноса по словам данное значение игнорируется.</remarks>
		public int TextAlignmentV
		{
			get;
			set;
		}

		/// <summary>
		/// Получает отступы для содержимого ячейки.
		/// </summary>
		/// <remarks>Параметры задаются в миллиметрах.</remarks>
		public RectangleF Paddings
		{
			get;
			set;
		}

		/// <summary>
		/// Получает или задает шрифт содержимого ячейки.
		/// </summary>
		public Font Font
		{
			get;
			set;
		}
		#endregion
	}
}
