/*
 * Shared EAN barcode logic: a value is accepted only if it is non-null, has exactly the length a
 * subclass reports through ValueLength, and consists of digits. The constructor sets absolute
 * sizing and zero rotation. Equality adds font, colours, rotation, sizing and length to the checks
 * of BarCode.
 */
using System.Drawing;
using System.Linq;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.PrintableModel
{
	internal abstract class EanBarCode : BarCode, IEanBarCode
	{
		#region Properties
		protected abstract int ValueLength { get; }

		#endregion
		#region Methods

		/// <summary>
		/// Checks run in the order null, length, digits, so the first failure decides the message;
		/// with ValueLength 13, "12345" fails on length before its characters are examined.
		/// </summary>
		protected override bool IsValueCorrect(string value, out string errorMessage)
		{
			if (null == value)
			{
				errorMessage = "Значение штрих-кода не задано";
				return false;
			}
			if (value.Length != ValueLength)
			{
				errorMessage = string.Format("Длина штрих-кода должна составлять ровно {0} символов", ValueLength);
				return false;
			}
			if (!ContainsDigitsOnly(value))
			{
				errorMessage = "Штрих-код EAN должен содержать только цифры";
				return false;
			}

			errorMessage = null;
			return true;
		}

		private bool ContainsDigitsOnly(string s)
		{
			// char.IsDigit accepts any Unicode decimal digit, not only ASCII 0 to 9; an empty
			// string would pass here but is already stopped by the length check.
			return s.All(char.IsDigit);
		}

		#endregion

		protected EanBarCode()
		{
			AbsoluteSized = true;
			RotationDegree = 0.0f;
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
			return Equals((EanBarCode)obj);
		}

		protected bool Equals(EanBarCode other)
		{
			// Font is compared through Font.Equals, which matches family, size and style flags
			// rather than references.
			return Equals(Font, other.Font) && BarColor == other.BarColor && TextColor == other.TextColor && RotationDegree == other.RotationDegree && AbsoluteSized.Equals(other.AbsoluteSized) && ValueLength == other.ValueLength && base.Equals(other);
		}

		public override int GetHashCode()
		{
			unchecked
			{
				int hashCode = base.GetHashCode();
				// ValueLength is left out of the hash; equal objects still hash alike because
				// every hashed field is also compared.
				hashCode = (hashCode * 397) ^ (Font != null ? Font.GetHashCode() : 0);
				hashCode = (hashCode * 397) ^ BarColor.GetHashCode();
				hashCode = (hashCode * 397) ^ TextColor.GetHashCode();
				hashCode = (hashCode * 397) ^ RotationDegree.GetHashCode();
				hashCode = (hashCode * 397) ^ AbsoluteSized.GetHashCode();
				return hashCode;
			}
		}

		#region Properties
		/// <summary>
		/// Получает или задает шрифт текста штрих-кода EAN-13.
		/// </summary>
		public Font Font
		{
			get;
			set;
		}

		/// <summary>
		/// Задает или получает цвет элементов штрих-кода (не текста)
		/// </summary>
		public Color BarColor
		{
			get;
			set;
		}

		/// <summary>
		/// Задает или получает цвет текста штрих-кода.
		/// </summary>
		public Color TextColor
		{
			get;
			set;
		}

		/// <summary>
		/// Получает или задает угол вращения штрих-кода.
		/// </summary>
		public float RotationDegree
		{
			get;
			set;
		}

		/// <summary>
		/// Получает или задает значение, определяющее, следует ли задавать размеры штрихкода абсолютно.
		/// </summary>
		public bool AbsoluteSized
		{
			get;
			set;
		}
		#endregion
	}
}
