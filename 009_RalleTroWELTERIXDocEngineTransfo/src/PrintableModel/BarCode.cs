namespace RalleTro.WELTERIX.DocEngine.Transformation.PrintableModel
{
	/// <summary>
	/// Абстрактный штрих-код.
	/// </summary>
	public abstract class BarCode : PrintableElement
	{
		/// <summary>
		/// Stays null until the first successful set, because the setter never stores a value that
		/// fails validation.
		/// </summary>
		private string _value;

		/// <summary>
		/// Проверяет корректность значения штрих-кода.
		/// </summary>
		/// <param name="value">Проверяемое значение штрих-кода.</param>
		/// <param name="errorMessage">Сообщение об ошибке.</param>
		/// <returns>Если true, то значение корректно, иначе -- некорректно.</returns>
		protected abstract bool IsValueCorrect(string value, out string errorMessage);

		/// <summary>
		/// Значение, заключённое в штрих-код.
		/// </summary>
		public string Value
		{
			get { return _value; }
			set
			{
				string errorMessage;
				// A value that fails validation throws here and leaves the previous value
				// unchanged.
				if (!IsValueCorrect(value, out errorMessage))
				{
					throw new System.InvalidOperationException(
						string.Format("Некорректное значение штрих-кода: {0}", errorMessage));
				}

				_value = value;
			}
		}

		/// <summary>
		/// Protected so that only subclasses that supply IsValueCorrect can be created.
		/// </summary>
		protected BarCode()
		{
		}
	}
}
