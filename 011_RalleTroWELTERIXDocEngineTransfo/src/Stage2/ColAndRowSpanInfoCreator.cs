/*
 * Builds a column-by-row boolean map from static cells, marking true only the top-left anchor of
 * each accepted cell. Positions covered by a cell's span are false, as are positions no cell
 * reaches. A second matrix tracks covered positions, so a later cell starting inside an earlier
 * span is ignored.
 */
using System;
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.WpfControls;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage2
{
	/// <summary>
	/// Класс, предназначенный для работы со статическими элементами и их разделения по статическим ячейкам и данным.
	/// </summary>
	public class ColAndRowSpanInfoCreator
	{
		/// <summary>
		/// Заполняет карту спана колонок и строк.
		/// </summary>
		/// <param name="staticCellCollection">Коллекция сатических ячеек.</param>
		/// <param name="columnsCount">Количество колонок.</param>
		/// <param name="rowsCount">Количество строк.</param>
		public bool[,] GetColAndRowSpanMatrix(IStaticCellCollection staticCellCollection, int columnsCount, int rowsCount)
		{
			if (staticCellCollection == null)
			{
				throw new ArgumentNullException("staticCellCollection", "Коллекция статических элементов не задана: staticCellCollection");
			}

			// Zero counts are allowed and give an empty matrix.
			if (columnsCount < 0)
			{
				throw new ArgumentOutOfRangeException("columnsCount", "Количество колонок таблицы должно иметь положительное значение: columnsCount");
			}

			if (rowsCount < 0)
			{
				throw new ArgumentOutOfRangeException("rowsCount", "Количество строк таблицы должно иметь положительное значение: rowsCount");
			}

			var edgeMatrix = new bool[columnsCount, rowsCount];
			var definedCellMatrix = new bool[columnsCount, rowsCount];

			for (var column = 0; column < columnsCount; column++)
			{
				for (var row = 0; row < rowsCount; row++)
				{
					edgeMatrix[column, row] = false;
					definedCellMatrix[column, row] = false;
				}
			}

			foreach (var staticCell in staticCellCollection)
			{
				// Skips null cells, cells starting beyond the grid and cells whose start is
				// already covered, so the first cell listed for a position wins.
				if (staticCell != null && staticCell.Column < columnsCount && staticCell.Row < rowsCount && !definedCellMatrix[staticCell.Column, staticCell.Row])
				{
					edgeMatrix[staticCell.Column, staticCell.Row] = true;
					definedCellMatrix[staticCell.Column, staticCell.Row] = true;

					// The span is clamped to the last column: Column 3 with ColSpan 4 in a
					// five-column grid gives 3 + 3 = 6, clamped to 4. A ColSpan of 1 or less
					// leaves only the anchor marked.
					var finalColumn = (staticCell.Column + (staticCell.ColSpan - 1) < columnsCount - 1) ? staticCell.Column + (staticCell.ColSpan - 1) : columnsCount - 1;

					for (var col = staticCell.Column + 1; col <= finalColumn; col++)
					{
						edgeMatrix[col, staticCell.Row] = false;
						definedCellMatrix[col, staticCell.Row] = true;
					}

					var finalRow = (staticCell.Row + (staticCell.RowSpan - 1) < rowsCount - 1) ? staticCell.Row + (staticCell.RowSpan - 1) : rowsCount - 1;

					// Rows below the first repeat the same clamped column range, with RowSpan
					// clamped to the last row the same way.
					for (var row = staticCell.Row + 1; row <= finalRow; row++)
					{
						for (var col = staticCell.Column; col <= finalColumn; col++)
						{
							edgeMatrix[col, row] = false;
							definedCellMatrix[col, row] = true;
						}
					}
				}
			}

			return edgeMatrix;
		}
	}
}
