/*
 * Base for barcode elements: the Value setter asks the subclass's IsValueCorrect and refuses
 * invalid input, and equality and hashing extend the position-and-size comparison of
 * PrintableElement with the barcode value.
 */
using System;
using System.Diagnostics.Contracts;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.PrintableModel
{
	internal abstract class BarCode : PrintableElement, IBarCode
	{
		#region Fields

		private string _value;

		#endregion
		#region Abstract & virtual

		protected abstract bool IsValueCorrect(string value, out string errorMessage);

		#endregion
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
			// The exact runtime type must match, so instances of two different subclasses never
			// compare equal.
			if (obj.GetType() != GetType())
			{
				return false;
			}
			return Equals((BarCode)obj);
		}

		protected bool Equals(BarCode other)
		{
			return string.Equals(_value, other._value, StringComparison.Ordinal) && base.Equals(other);
		}

		public override int GetHashCode()
		{
			unchecked
			{
				return (base.GetHashCode() * 397) ^ (_value != null ? _value.GetHashCode() : 0);
			}
		}

		#region Properties
		/// <summary>
		/// Получает или задает значение штрих-кода.
		/// </summary>
		public string Value
		{
			get
			{
				return _value;
			}
			set
			{
				string errorMessage;
				// On failure the exception carries the subclass's message, and _value keeps its
				// previous content.
				if (!IsValueCorrect(value, out errorMessage))
				{
					throw new InvalidOperationException(string.Format("Некорректное значение штрих-кода: {0}", errorMessage));
				}
				_value = value;
			}
		}
		#endregion
	}
}
