namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage2
{
	/// <summary>
	/// Статический класс, определяющий, является ли контрол #asided-контрол-ом.
	/// </summary>
	static class AsidedControlQualifier
	{
		/// <summary>
		/// Метод определяет, является ли контрол #asided-контрол-ом.
		/// </summary>
		/// <param name="BoundTo">Значение параметра BoundTo#asided-контрола.</param>
		static internal bool IsAsidedControl(string BoundTo)
		{
			// Ordinal, case-sensitive search anywhere in the text. A null BoundTo throws.
			if (BoundTo.Contains(Constants.PrintableModelBuilderCommands.GetDocumentPagesCount))
			{
				return true;
			}

			return false;
		}
	}
}
