/*
 * Computes per-column width changes for static and dynamic tables and stores them, keyed by the
 * table's data path string, in a container that also holds header, footer and dynamic row maps.
 * For each flexible column the analyser measures the widest cell content plus a padding as that
 * column's minimal width. It then lets columns below their minimum take spare width from other
 * flexible columns. When the spare width runs out it raises a font size change and, in
 * per-container mode, measures again. The resulting width deltas and font change go into a
 * TableColumnsMap filed under the table's path.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.WpfControls;
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage2.PDFControls;
using RalleTro.WELTERIX.DocEngine;
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage2;


namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage2.TableDimensions
{
	/// <summary>
	/// Holds at most one map of each kind per table, keyed by the data path string; a path may have
	/// any subset of the four kinds stored.
	/// </summary>
	internal class TableMapsContainer
	{
		private readonly Dictionary<string, TableColumnsMap> _tableColumnsMaps = new Dictionary<string, TableColumnsMap>();
		private readonly Dictionary<string, TableRowsMap> _tableDynamicRowsMaps = new Dictionary<string, TableRowsMap>();
		private readonly Dictionary<string, TableRowsMap> _tableHeaderRowsMaps = new Dictionary<string, TableRowsMap>();
		private readonly Dictionary<string, TableRowsMap> _tableFooterRowsMaps = new Dictionary<string, TableRowsMap>();

		/// <summary>
		/// True only when all four kinds of map are stored for the path; a path with just a columns
		/// map, for instance, gives false.
		/// </summary>
		internal bool ContainsCardComplect(string dataPath)
		{
			return (ContainsColumnMap(dataPath) &&
				ContainsDynamicRowsMap(dataPath) &&
				ContainsFooterRowsMap(dataPath) &&
				ContainsHeaderRowsMap(dataPath));
		}
        	
		/// <summary>
		/// Adding for a path that already has a map replaces it, so the last call wins and a
		/// duplicate path throws no exception.
		/// </summary>
		internal void AddColumnsMap(TableColumnsMap tableColumnsMap, string dataPath)
		{
			if (_tableColumnsMaps.ContainsKey(dataPath))
			{
				_tableColumnsMaps[dataPath] = tableColumnsMap;
			}
			else
			{
				_tableColumnsMaps.Add(dataPath, tableColumnsMap);
			}
		}
		
		/// <summary>
		/// A missing path yields a fresh empty map that is not stored, so changes made to it are
		/// not kept and ContainsColumnMap still returns false afterwards.
		/// </summary>
		internal TableColumnsMap GetColumnMap(string dataPath)
		{
			if (!_tableColumnsMaps.ContainsKey(dataPath))
			{
				return new TableColumnsMap();
			}
			return _tableColumnsMaps[dataPath];
		}
		
		/// <summary>
		/// Removing a path that has no map does nothing.
		/// </summary>
		internal void RemoveColumnMap(string dataPath)
		{
			if (_tableColumnsMaps.ContainsKey(dataPath))
			{
				_tableColumnsMaps.Remove(dataPath);
			}
		}
		
		internal Boolean ContainsColumnMap(string dataPath)
		{
			return _tableColumnsMaps.ContainsKey(dataPath);
		}
		

		
        #region Методы RowsMap
		
		internal void AddHeaderRowsMap(TableRowsMap tableRowsMap, string dataPath)
		{
			if (_tableHeaderRowsMaps.ContainsKey(dataPath))
			{
				_tableHeaderRowsMaps[dataPath] = tableRowsMap;
			}
			else
			{
				_tableHeaderRowsMaps.Add(dataPath, tableRowsMap);
			}
		}
		
		/// <summary>
		/// As with the other row getters, a missing path returns a new empty map from
		/// CreateEmptyMap without storing it.
		/// </summary>
		internal TableRowsMap GetHeaderRowsMap(string dataPath)
		{
			if (!_tableHeaderRowsMaps.ContainsKey(dataPath))
			{
				return CreateEmptyMap();
			}
			return _tableHeaderRowsMaps[dataPath];
		}
		
		internal void RemoveHeaderRowsMap(string dataPath)
		{
			if (_tableHeaderRowsMaps.ContainsKey(dataPath))
			{
				_tableHeaderRowsMaps.Remove(dataPath);
			}
		}
		
		internal Boolean ContainsHeaderRowsMap(string dataPath)
		{
			return _tableHeaderRowsMaps.ContainsKey(dataPath);
		}
		
		
		
		internal void AddFooterRowsMap(TableRowsMap tableRowsMap, string dataPath)
		{
			if (_tableFooterRowsMaps.ContainsKey(dataPath))
			{
				_tableFooterRowsMaps[dataPath] = tableRowsMap;
			}
			else
			{
				_tableFooterRowsMaps.Add(dataPath, tableRowsMap);
			}
		}
		
		internal TableRowsMap GetFooterRowsMap(string dataPath)
		{
			if (!_tableFooterRowsMaps.ContainsKey(dataPath))
			{
				return CreateEmptyMap();
			}
			return _tableFooterRowsMaps[dataPath];
		}
		
		internal void RemoveFooterRowsMap(string dataPath)
		{
			if (_tableFooterRowsMaps.ContainsKey(dataPath))
			{
				_tableFooterRowsMaps.Remove(dataPath);
			}
		}
		
		internal Boolean ContainsFooterRowsMap(string dataPath)
		{
			return _tableFooterRowsMaps.ContainsKey(dataPath);
		}
		
		
		
		internal void AddDynamicRowsMap(TableRowsMap tableRowsMap, string dataPath)
		{
			if (_tableDynamicRowsMaps.ContainsKey(dataPath))
			{
				_tableDynamicRowsMaps[dataPath] = tableRowsMap;
			}
			else
			{
                _tableDynamicRowsMaps.Add(dataPath, tableRowsMap);
            }
		}
		
		internal TableRowsMap GetDynamicRowsMap(string dataPath)
		{
			if (!_tableDynamicRowsMaps.ContainsKey(dataPath))
			{
				return CreateEmptyMap();
			}
			return _tableDynamicRowsMaps[dataPath];
		}
		
		internal void RemoveDynamicRowsMap(string dataPath)
		{
			if (_tableDynamicRowsMaps.ContainsKey(dataPath))
			{
				_tableDynamicRowsMaps.Remove(dataPath);
			}
		}
		
		internal Boolean ContainsDynamicRowsMap(string dataPath)
		{
			return _tableDynamicRowsMaps.ContainsKey(dataPath);
		}
		
		
		private TableRowsMap CreateEmptyMap()
		{
			return new TableRowsMap();
		}
		#endregion
 
	}
	
	internal class TableColumnWidthAnalyser
	{
		/// <summary>
		/// Per-column state for one measuring pass: the working width, the width the column started
		/// with, and the measured minimal width. Difference is how far the working width lies above
		/// the minimum: positive means spare width that can be given away, negative means the
		/// column is too narrow.
		/// </summary>
		private class ColumnDismensions
		{
			double _width;
			/// <summary>
			/// Keeps the starting width so ModificationValue can report the net change after
			/// redistribution.
			/// </summary>
			double _userWidth;
			
			int _columnIndex = -1;
			double _minimalWidth = -1;
			
			internal ColumnDismensions(int columnIndex, double width, double minimalWidth)
			{
				this._columnIndex = columnIndex;
				this._minimalWidth = minimalWidth;
				this._width = width;
				this._userWidth = width;
			}
			
			internal int ColumnIndex
			{
				get { return _columnIndex; }
			}
			
			internal double MinimalWidth
			{
				get { return _minimalWidth; }
			}
			
			internal double Width
			{
				get { return _width; }
				set { _width = value; }
			}
			
			internal double Difference
			{
				get { return _width - _minimalWidth;  }
			}
			
			internal bool CanDevoteWidth
			{
				get { return Difference > 0; }
			}
			
			internal bool MustBeExtend
			{
				get { return Difference < 0; }
			}
			
			/// <summary>
			/// Example: a column starting at 100 that gives away 20 ends at 80 and reports -20; one
			/// that takes 30 reports +30.
			/// </summary>
			internal double ModificationValue
			{
				get { return _width - _userWidth; }
			}
		}
		
		private DataExtractor _dataExtractor;
		private readonly IPdfFontCreator _pdfFontCreator;
		/// <summary>
		/// Refilled on each pass with flexible columns only, keyed by their index in
		/// PrintableColumns. Fixed-width columns never give or take width and get no
		/// SetModificationValue call.
		/// </summary>
		private Dictionary<int, ColumnDismensions> TableColumnsDismensions = new Dictionary<int, ColumnDismensions>();
		
		internal TableColumnWidthAnalyser(DataExtractor dataExtractor, IPdfFontCreator pdfFontCreator)
		{
			this._dataExtractor = dataExtractor;
			this._pdfFontCreator = pdfFontCreator;
		}
		
		private DataExtractor DataExtractor
		{
			get { return this._dataExtractor; }
		}
		
		private IPdfFontCreator PdfFontCreator
		{
			get { return this._pdfFontCreator; }
		}
		
		internal void CreateTableColumnsMap(TableMapsContainer tableColumnsMapContainer, IStaticTable staticTable, DataPath absoluteDataPath)
		{
			TableColumnsMap tableColumnsMap = null;
			// Starting at MaxValue makes any finite first total count as shrinking, so a retry can
			// follow the first pass.
			double previousMinimalTotal = double.MaxValue;
			bool minimalWidthShrank = true;
			do {
				TableColumnsDismensions.Clear();
				for (int i = 0; i < staticTable.PrintableColumns.Count; i++)
				{
					if (staticTable.PrintableColumns[i].FlexibleWidth)
					{
						TableColumnsDismensions.Add(i, new ColumnDismensions(i, staticTable.PrintableColumns[i].PrintableWidth, GetMinimalPossibleColumnWidth(staticTable, absoluteDataPath, i)));
					}
				}
				double minimalTotal = TableColumnsDismensions.Values.Sum(c => c.MinimalWidth);
				// If a larger font change no longer lowers the summed minima, further passes
				// cannot help, so the loop stops even while columns are still short.
				minimalWidthShrank = minimalTotal < previousMinimalTotal;
				previousMinimalTotal = minimalTotal;
				tableColumnsMap = CreateTableColumnsMap();
				// The step is added after the map is built, so each map keeps the value it was
				// measured with: a first pass at 0 stores 0, then the field becomes 0.3 for the
				// next pass. The field is not reset here, so a later call on this instance starts
				// from the value left behind.
				if (_fontModificationIsRequired) {
					_fontModificationValue += 0.3f;
				}
			} while (_fontModificationIsRequired && minimalWidthShrank && staticTable.FontSizeChangeMode == FontSizeChangeMode.PerContainer);
			// Only the map from the last pass is kept, replacing any earlier map for the same
			// path.
			tableColumnsMapContainer.AddColumnsMap(tableColumnsMap, absoluteDataPath.ToString());
		}
		
		private double GetMinimalPossibleColumnWidth(IStaticTable staticTable, DataPath absoluteDataPath, int columnIndex)
		{
			if (columnIndex < 0 || columnIndex >= staticTable.PrintableColumns.Count)
				throw new ArgumentOutOfRangeException("Индекс анализируемой колонки");
			
			// A fixed 0.2 cm margin is added to each measured cell, so content measuring 50 px
			// yields 50 px plus that margin.
			double padding = LengthUnitHelper.StringToWpfPixels("0.2cm");
			double maxWidth = 0;
			CellContentAnalyser cellContentAnalyser = new CellContentAnalyser(this.DataExtractor, PdfFontCreator);
			for (int i = 0; i < staticTable.PrintableRows.Count; i++)
			{
				// Positions without a cell are skipped and add nothing to the maximum.
				DocEngineWpfContainer cell = staticTable.GetCell(i, columnIndex);
				if (cell != null)
				{
					double fontSizeChange = _fontModificationValue;
					double minWidth = cellContentAnalyser.GetMinimalPossibleCellWidth(cell, absoluteDataPath, fontSizeChange);
					minWidth = minWidth + padding;
					if (maxWidth < minWidth)
						maxWidth = minWidth;
				}
			}
			// With no cells measured the minimum is 0.001 rather than 0, so almost the column's
			// whole width counts as spare.
			if (maxWidth == 0) {
				return 0.001f; }
			return maxWidth;
		}
		
		internal double GetMinimalPossibleColumnWidth(IDynamicTable dynamicTable, DataPath absoluteDataPath, int columnIndex)
		{
			if (columnIndex < 0 || columnIndex >= dynamicTable.PrintableColumns.Count)
				throw new ArgumentOutOfRangeException("Индекс анализируемой колонки");
			
			double padding = LengthUnitHelper.StringToWpfPixels("0.2cm");
			double maxWidth = 0;
			CellContentAnalyser cellContentAnalyser = new CellContentAnalyser(this.DataExtractor, PdfFontCreator);
			
			for (int i = 0; i < dynamicTable.HeaderRows.Count; i++)
			{
				DocEngineWpfContainer cell = dynamicTable.GetHeaderCell(i, columnIndex);
				if (cell != null)
				{
					// Header cells get the font change only when HeaderFontSizeChange is set;
					// otherwise they are measured at their own size.
					double fontSizeChange = dynamicTable.HeaderFontSizeChange ? _fontModificationValue : 0.0;
					double minWidth = cellContentAnalyser.GetMinimalPossibleCellWidth(cell, absoluteDataPath, fontSizeChange);
					minWidth = minWidth + padding;
					if (maxWidth < minWidth)
						maxWidth = minWidth;
				}
			}
			
			// Data rows come from the bound data, not the template: each child of the table path
			// is measured with the same column cell, resolved against that row's indexed path, and
			// always with the font change.
			int rowsCount = this.DataExtractor.GetChildCount(absoluteDataPath);
			for (int i = 0; i < rowsCount; i++)
			{
				DataPath rowDataPath = BoundToUtil.GetIndexedPath(absoluteDataPath, i);
				DocEngineWpfContainer cell = dynamicTable.GetCell(columnIndex);
				if (cell != null)
				{
					double minWidth = cellContentAnalyser.GetMinimalPossibleCellWidth(cell, rowDataPath, _fontModificationValue);
					minWidth = minWidth + padding;
					if (maxWidth < minWidth)
						maxWidth = minWidth;
				}
			}
			
			for (int i = 0; i < dynamicTable.FooterRows.Count; i++)
			{
				DocEngineWpfContainer cell = dynamicTable.GetFooterCell(i, columnIndex);
				if (cell != null)
				{
					double fontSizeChange = dynamicTable.FooterFontSizeChange ? _fontModificationValue : 0.0;
					double minWidth = cellContentAnalyser.GetMinimalPossibleCellWidth(cell, absoluteDataPath, fontSizeChange);
					minWidth = minWidth + padding;
					if (maxWidth < minWidth)
						maxWidth = minWidth;
				}
			}
			// Same 0.001 floor as for static tables, for columns with no header, data or footer
			// cell.
			if (maxWidth == 0) { return 0.001f; }
			return maxWidth;
		}
		
		internal void CreateTableColumnsMap(TableMapsContainer tableColumnsMapContainer, IDynamicTable dynamicTable, DataPath absoluteDataPath)
		{
			TableColumnsMap tableColumnsMap = null;
			double previousMinimalTotal = double.MaxValue;
			bool minimalWidthShrank = true;
			do {
				TableColumnsDismensions.Clear();
				for (int i = 0; i < dynamicTable.PrintableColumns.Count; i++)
				{
					if (dynamicTable.PrintableColumns[i].FlexibleWidth)
					{
						TableColumnsDismensions.Add(i, new ColumnDismensions(i, dynamicTable.PrintableColumns[i].PrintableWidth, GetMinimalPossibleColumnWidth(dynamicTable, absoluteDataPath, i)));
					}
				}
				double minimalTotal = TableColumnsDismensions.Values.Sum(c => c.MinimalWidth);
				minimalWidthShrank = minimalTotal < previousMinimalTotal;
				previousMinimalTotal = minimalTotal;
				tableColumnsMap = CreateTableColumnsMap();
				if (_fontModificationIsRequired) {
					// Dynamic tables raise the font change in steps of 0.5 per pass, against 0.3
					// for static tables.
					_fontModificationValue += 0.5f;
				}
			} while (_fontModificationIsRequired && minimalWidthShrank && dynamicTable.FontSizeChangeMode == FontSizeChangeMode.PerContainer);
			tableColumnsMapContainer.AddColumnsMap(tableColumnsMap, absoluteDataPath.ToString());
		}
		
		/// <summary>
		/// Mutates the column widths and both resets and sets _fontModificationIsRequired, which
		/// the calling loops read to decide on another pass.
		/// </summary>
		private TableColumnsMap CreateTableColumnsMap()
		{
			TableColumnsMap tableColumnsMap = new TableColumnsMap();
			tableColumnsMap.FontModificationValue = _fontModificationValue;
			_fontModificationIsRequired = false;
			foreach (var columnDismension in TableColumnsDismensions.Values)
			{
				// Columns are handled in dictionary order. A column extended earlier may already
				// have used the spare width that a later short column needs, and that later column
				// then fails.
				if (columnDismension.MustBeExtend)
				{
					bool extended = ExtendColumn(columnDismension.ColumnIndex);
					if (!extended)
					{
						_fontModificationIsRequired = true;
					}
				}
			}
			
			// ModificationValue is recorded even for columns that never reached their minimum, so
			// partial gains and the donors' losses are still applied.
			foreach (var columnDismension in TableColumnsDismensions.Values)
			{
				tableColumnsMap.SetModificationValue(columnDismension.ColumnIndex, columnDismension.ModificationValue);
			}
			return tableColumnsMap;
		}
		
		private double _fontModificationValue;
		private bool _fontModificationIsRequired;
		
		/// <summary>
		/// Pulls spare width from other flexible columns into the short one until it reaches its
		/// minimum. Example: target width 50, minimum 80, need 30. Donor A has 20 spare, so the
		/// target goes to 70 and A drops to its minimum. Donor B has 15 spare against a need of 10,
		/// so B loses 10, the target reaches 80, and the method returns true.
		/// </summary>
		private bool ExtendColumn(int columnIndex)
		{
			
			foreach (var columnDismension in TableColumnsDismensions.Values)
			{
				if (columnDismension.ColumnIndex != columnIndex && columnDismension.CanDevoteWidth)
				{
					
					// A donor is never cut below its own minimum: it gives either all its spare
					// width or exactly the remaining need, whichever is smaller.
					if (-TableColumnsDismensions[columnIndex].Difference >= columnDismension.Difference)
					{
						TableColumnsDismensions[columnIndex].Width += columnDismension.Difference;
						columnDismension.Width -= columnDismension.Difference;
					} else {
						columnDismension.Width -= -TableColumnsDismensions[columnIndex].Difference;
						TableColumnsDismensions[columnIndex].Width += -TableColumnsDismensions[columnIndex].Difference;
					}
					if (!TableColumnsDismensions[columnIndex].MustBeExtend)
					{
						return true;
					}
				}
			}
			
			// When the donors run out, any width already moved stays moved; false here makes the
			// caller ask for a larger font change.
			if (TableColumnsDismensions[columnIndex].MustBeExtend)
			{
				return false;
			}
			return true;
		}
		
		private bool ExtendColumn1(int columnIndex)
		{
			double columnDifference = TableColumnsDismensions[columnIndex].Difference;
			double totalDifferences = 0;
			double minimalDifference = 0;
			int cardComplectColumnsCount = 0;
			foreach (var columnDismension in TableColumnsDismensions.Values)
			{
				if (columnDismension.ColumnIndex != columnIndex && columnDismension.CanDevoteWidth)
				{
					totalDifferences += columnDismension.Difference;
					if (columnDismension.Difference < minimalDifference)
						minimalDifference = columnDismension.Difference;
				}
			}
			
			if (totalDifferences >= columnDifference)
			{
				double differenceAveregeValue = columnDifference / cardComplectColumnsCount;
				if (minimalDifference > differenceAveregeValue) {
					RedistributeColumnsWidth(columnIndex, differenceAveregeValue);
					return true;
				}
			} else {
				return false;
			}
			return true;
		}
		
		private void RedistributeColumnsWidth(int columnIndex, double width)
		{
		}
	}
}
