/*
 * Validates EAN bar code values and carries their drawing settings (font, colours, rotation,
 * sizing flag). The BarCode.Value setter calls IsValueCorrect and throws InvalidOperationException
 * with the returned message when it fails. The check requires a value that is non-null, exactly
 * ValueLength characters long and all digits. Ean8BarCode and Ean13BarCode supply lengths of 8 and
 * 13.
 */
namespace RalleTro.WELTERIX.DocEngine.Transformation.PrintableModel
{
	/// <summary>
	/// Штрих-код в формате EAN.
	/// </summary>
	public abstract class EanBarCode : BarCode
	{
		/// <summary>
		/// Шрифт
		/// </summary>
		private Font _font;

		/// <summary>
		/// Цвет штрихкода
		/// </summary>
		protected System.Drawing.Color _barcolor;

		/// <summary>
		/// Цвет текста
		/// </summary>
		protected System.Drawing.Color _textcolor;

		/// <summary>
		/// Угол поворота
		/// </summary>
		protected float _RotationDegree = 0;

		/// <summary>
		/// Абсолютный размер
		/// </summary>
		protected bool _absolutesized = true;

		#region Private & Protected Members

		/// <summary>
		/// The exact number of characters a value must have, compared against string length.
		/// </summary>
		protected abstract int ValueLength { get; }

		protected override bool IsValueCorrect(string value, out string errorMessage)
		{
			if (value == null)
			{
				errorMessage = "Значение штрих-кода не задано";
				return false;
			}

			// Example: with ValueLength 13, a 12-character value stops here, before the digit
			// check runs.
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

			// On success errorMessage stays null, since the out parameter must be assigned on
			// every path.
			errorMessage = null;
			return true;
		}

		private bool ContainsDigitsOnly(string s)
		{
			foreach (char c in s)
			{
				// char.IsDigit accepts any Unicode decimal digit, not only ASCII 0–9.
				if (!char.IsDigit(c))
				{
					return false;
				}
			}

			return true;
		}
		#endregion

		public Font Font
		{
			get { return _font; }
			set { _font = value; }
		}

		public System.Drawing.Color BarColor
		{
			get { return _barcolor; }
			set { _barcolor = value; }
		}

		public System.Drawing.Color TextColor
		{
			get { return _textcolor; }
			set { _textcolor = value; }
		}

		public float RotationDegree
		{
			get { return _RotationDegree; }
			set { _RotationDegree = value; }
		}

		public bool AbsoluteSized
		{
			get { return _absolutesized; }
			set { _absolutesized = value; }
		}
	}
}
