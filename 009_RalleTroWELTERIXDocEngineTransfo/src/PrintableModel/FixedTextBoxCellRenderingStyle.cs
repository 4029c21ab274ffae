namespace RalleTro.WELTERIX.DocEngine.Transformation.PrintableModel
{
	/// <summary>
	/// Разные типы рендеринга текста в фикс. полях ввода.
	/// </summary>
	public enum FixedTextBoxCellRenderingStyle
	{
		/// <summary>
		/// На каждый символ рисуется ячейка.
		/// </summary>
		SeparateCells,

		/// <summary>
		/// На строку рисуется одна ячейка, её ширина -- по количеству символов строки.
		/// </summary>
		JoinCells,

		/// <summary>
		/// Границы ячеек не рисуются.
		/// </summary>
		NoBorder
	}
}
