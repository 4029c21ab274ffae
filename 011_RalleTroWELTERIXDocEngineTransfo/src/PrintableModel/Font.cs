using System;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.PrintableModel
{
	/// <summary>
	/// Описывает шрифт элемента печатной формы.
	/// </summary>
	public class Font : IEquatable<Font>
	{
		#region Constructors

		/// <summary>
		/// Создает экземпляр класса Font с заданными параметрами.
		/// </summary>
		public Font(string fontFamily, float size, bool bold, bool italic, bool underline)
		{
			// Properties have private setters, so a font never changes after construction and its
			// hash code stays stable.
			FontFamily = fontFamily;
			Size = size;
			Bold = bold;
			Italic = italic;
			Underline = underline;
		}

		#endregion

		/// <summary>
		/// Создает копию шрифта с новым размером.
		/// </summary>
		public static Font ChangeSize(Font font, float newSize)
		{
			// Returns a new instance with only the size changed and leaves the source font as it
			// is. A null font throws NullReferenceException. Example: Arial 10 bold resized to 12
			// gives Arial 12 bold.
			return new Font(font.FontFamily, newSize, font.Bold, font.Italic, font.Underline);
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
			return Equals((Font)obj);
		}

		public bool Equals(Font other)
		{
			if (ReferenceEquals(null, other))
			{
				return false;
			}
			if (ReferenceEquals(this, other))
			{
				return true;
			}
			// Family names are compared ordinally and case-sensitively. Sizes must match exactly
			// as floats.
			return string.Equals(FontFamily, other.FontFamily) && Size.Equals(other.Size) && Bold.Equals(other.Bold) && Italic.Equals(other.Italic) && Underline.Equals(other.Underline);
		}

		public override int GetHashCode()
		{
			unchecked
			{
				int hashCode = FontFamily != null ? FontFamily.GetHashCode() : 0;
				hashCode = (hashCode * 3) ^ Size.GetHashCode();
				hashCode = (hashCode * 5) ^ Bold.GetHashCode();
				hashCode = (hashCode * 7) ^ Italic.GetHashCode();
				hashCode = (hashCode * 11) ^ Underline.GetHashCode();
				return hashCode;
			}
		}

		public static bool operator ==(Font left, Font right)
		{
			// object.Equals handles nulls first, so two null fonts compare equal and a null never
			// equals a font.
			return Equals(left, right);
		}

		public static bool operator !=(Font left, Font right)
		{
			return !Equals(left, right);
		}

		#region Properties

		/// <summary>
		/// Получает имя семейства шрифта.
		/// </summary>
		public string FontFamily
		{
			get;
			private set;
		}

		/// <summary>
		/// Получает размер шрифта.
		/// </summary>
		public float Size
		{
			get;
			private set;
		}

		/// <summary>
		/// Получает признак полужирного начертания.
		/// </summary>
		public bool Bold
		{
			get;
			private set;
		}

		/// <summary>
		/// Получает признак курсивного начертания.
		/// </summary>
		public bool Italic
		{
			get;
			private set;
		}

		/// <summary>
		/// Получает признак подчеркивания.
		/// </summary>
		public bool Underline
		{
			get;
			private set;
		}

		#endregion
	}
}
