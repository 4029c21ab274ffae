namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.PrintableModel
{
	internal class GridColumnDefinition : IGridColumnDefinition
	{
		#region Constructors
		/// <summary>
		/// Создает экземпляр класса GridColumnDefinition.
		/// </summary>
		public GridColumnDefinition()
		{
		}

		#endregion
		/// <summary>
		/// Получает ширину столбца таблицы в миллиметрах.
		/// </summary>
		public float Width
		{
			// Starts at 0, as the constructor sets nothing.
			get;
			set;
		}
	}
}
