using System;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PrintableModel
{
	/// <summary>
	/// Stored numeric values give these names their meaning. Renumbering changes what stored
	/// settings mean.
	/// </summary>
	[Flags]
	public enum GridCellBoundaries
	{
		/// <summary>
		/// Верхняя граница
		/// </summary>
		Top = 0,

		/// <summary>
		/// Нижняя граница
		/// </summary>
		Bottom = 1,

		/// <summary>
		/// Левая граница
		/// </summary>
		Left = 2,

		/// <summary>
		/// Правая граница
		/// </summary>
		Right = 3
	}
}
