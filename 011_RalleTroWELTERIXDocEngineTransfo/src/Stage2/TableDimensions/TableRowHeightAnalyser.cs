/*
 * Measures how tall table rows must be to hold their content and stores the resulting per-row
 * height changes as TableRowsMap objects in a TableMapsContainer. For a dynamic table it measures
 * header rows, then data rows, then footer rows. Each set becomes a map of extend or reduce
 * values. For a static table only flexible-height rows are measured, and a row that needs more
 * height borrows it from other flexible rows with spare height. When a row cannot fit, both entry
 * points raise the column map's FontModificationValue by 0.5 and measure again, but only while the
 * table's mode is DynamicFitWithTheSameTableSizes. All sections share _tableRowsDismensions and
 * the required-height properties, so calls must run one at a time.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using RalleTro.WELTERIX.DocEngine;
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.WpfControls;
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage2;
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.PrintableModel;
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage2.PDFControls;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage2.TableDimensions
{
	internal class TableRowHeightAnalyser
	{
		DataExtractor _dataExtractor;
		/// <summary>
		/// Keyed by row index within the section being measured. Each Create*RowsMap method clears
		/// and refills it.
		/// </summary>
		Dictionary<int, RowDismensions> _tableRowsDismensions = new Dictionary<int, RowDismensions>();
		readonly IPdfFontCreator _pdfFontCreator;
		/// <summary>
		/// Set by CreateDynamicRowsMap or CreateStaticTableRowsMap and read by the retry loops in
		/// CreateTableRowsMap.
		/// </summary>
		bool _fontModificationIsRequired;
		double _tableHeightOnFirstPage;
		/// <summary>
		/// Only the dynamic-table entry point sets this value.
		/// </summary>
		double _tableHeightOnAdditionalPage;

		internal TableRowHeightAnalyser(DataExtractor dataExtractor, IPdfFontCreator pdfFontCreator)
		{
			_dataExtractor = dataExtractor;
			_pdfFontCreator = pdfFontCreator;
		}

		DataExtractor DataExtractor
		{
			get
			{
				return _dataExtractor;
			}
		}

		IPdfFontCreator PdfFontCreator
		{
			get
			{
				return _pdfFontCreator;
			}
		}

		double RequiredHeaderHeight
		{
			get;
			set;
		}

		double RequiredFooterHeight
		{
			get;
			set;
		}

		/// <summary>
		/// Set by CreateDynamicRowsMap. The footer runs after the data rows, so CheckFooterHeight
		/// sees the current data row count.
		/// </summary>
		int TotalRowsCount
		{
			get;
			set;
		}

		/// <summary>
		/// Space left for data rows on the first page. For example, a table height of 500 with a
		/// header of 80 leaves 420.
		/// </summary>
		double MaxDynamicRowsTotalHeightOnFirstPage
		{
			get
			{
				if (double.IsNaN(_tableHeightOnFirstPage) || double.IsNaN(RequiredHeaderHeight))
				{
					return 0;
				}
				return (_tableHeightOnFirstPage - RequiredHeaderHeight);
			}
		}

		/// <summary>
		/// Subtracts the header height from the additional-page table height, whether or not the
		/// header repeats.
		/// </summary>
		double MaxDynamicRowsTotalHeightOnAdditionalPage
		{
			get
			{
				if (double.IsNaN(_tableHeightOnFirstPage) || double.IsNaN(RequiredHeaderHeight))
				{
					return 0;
				}
				return (_tableHeightOnAdditionalPage - RequiredHeaderHeight);

			}
		}

		/// <summary>
		/// Starts from the default row height, so a data row never comes out shorter than it. It
		/// takes the largest minimal content height of the single-span cells plus 0.2cm of padding.
		/// Example: default 20 and cells needing 15 and 30 give 30 plus padding.
		/// </summary>
		private double GetRowHeight(IDynamicTable dynamicTable, DataPath absoluteRowPath, int rowIndex, RowType rowType, double defaultRowHeight, TableColumnsMap tableColumnsMap)
		{
			double maxHeight = defaultRowHeight;
			double additionalCellBoundsHeight = LengthUnitHelper.StringToWpfPixels("0.2cm"); 

			CellContentAnalyser cellContentAnalyser = new CellContentAnalyser(DataExtractor, PdfFontCreator);
			for (int cellIndex = 0; cellIndex < dynamicTable.PrintableColumns.Count; cellIndex++)
			{
				DocEngineWpfContainer wpfCell = GetCell(dynamicTable, rowType, rowIndex, cellIndex);
				if (wpfCell != null && (!(wpfCell is StaticTableCell)
					|| ((wpfCell as StaticTableCell).RowSpan <= 1 && (wpfCell as StaticTableCell).ColSpan <= 1)))
				{
					double minimalCellHeight = cellContentAnalyser.GetMinimalPossibleCellHeight(wpfCell, absoluteRowPath, tableColumnsMap.GetModificationValue(cellIndex), tableColumnsMap.FontModificationValue);
					minimalCellHeight += additionalCellBoundsHeight;

					if (maxHeight < minimalCellHeight)
					{
						maxHeight = minimalCellHeight;
					}
				}
			}

			// A zero height is replaced by a tiny positive value so the row keeps a nonzero
			// height.
			return (maxHeight != 0) ? maxHeight : 0.001f;

		}

		/// <summary>
		/// Starts from 0 instead of the designed height, so the result is the pure content height.
		/// A row can then come out below its designed height and be marked as able to give height
		/// away.
		/// </summary>
		private double GetRowHeight(IStaticTable staticTable, DataPath absoluteRowPath, int rowIndex, RowType rowType, double defaultRowHeight, TableColumnsMap tableColumnsMap)
		{
			double maxHeight = 0.0f;
			double additionalCellBoundsHeight = LengthUnitHelper.StringToWpfPixels("0.2cm"); 

			CellContentAnalyser cellContentAnalyser = new CellContentAnalyser(DataExtractor, PdfFontCreator);
			for (int cellIndex = 0; cellIndex < staticTable.PrintableColumns.Count; cellIndex++)
			{
				DocEngineWpfContainer wpfCell = staticTable.GetCell(rowIndex, cellIndex);

				if (wpfCell != null && (!(wpfCell is StaticTableCell)
					|| ((wpfCell as StaticTableCell).RowSpan <= 1 && (wpfCell as StaticTableCell).ColSpan <= 1)))
				{
					double minimalCellHeight = cellContentAnalyser.GetMinimalPossibleCellHeight(wpfCell, absoluteRowPath, tableColumnsMap.GetModificationValue(cellIndex), tableColumnsMap.FontModificationValue);
					minimalCellHeight += additionalCellBoundsHeight;

					if (maxHeight < minimalCellHeight)
					{
						maxHeight = minimalCellHeight;
					}
				}
			}

			return (maxHeight != 0) ? maxHeight : 0.001f;

		}

		/// <summary>
		/// The order matters. The data rows read the header height through
		/// MaxDynamicRowsTotalHeightOnFirstPage, and the footer check reads both the header height
		/// and TotalRowsCount.
		/// </summary>
		internal void CreateTableRowsMap(TableMapsContainer tableColumnsMapContainer, IDynamicTable dynamicTable, DataPath absoluteDataPath, TableColumnsMap tableColumnsMap)
		{
			_tableHeightOnFirstPage = (dynamicTable as IPrintableGeometryInfo).PrintableSize.Height;
			_tableHeightOnAdditionalPage = dynamicTable.PrintableSizeOnAdditionalPage.Height;
			do
			{
				_fontModificationIsRequired = false;

				CreateHeaderRowsMap(tableColumnsMapContainer, dynamicTable, absoluteDataPath, tableColumnsMap);
				CreateDynamicRowsMap(tableColumnsMapContainer, dynamicTable, absoluteDataPath, tableColumnsMap);
				CreateFooterRowsMap(tableColumnsMapContainer, dynamicTable, absoluteDataPath, tableColumnsMap);

				if (_fontModificationIsRequired)
				{
					// Each retry adds 0.5 to the value passed to every cell measurement, and then
					// all three sections are measured again.
					tableColumnsMap.FontModificationValue += 0.5f;
				}
			}
			while (_fontModificationIsRequired && dynamicTable.FontSizeChangeMode == FontSizeChangeMode.DynamicFitWithTheSameTableSizes);
		}

		/// <summary>
		/// Data rows use one cell per column regardless of rowIndex. Each data row differs only by
		/// the data path it is measured against. StaticRow falls to null.
		/// </summary>
		private DocEngineWpfContainer GetCell(IDynamicTable dynamicTable, RowType rowType, int rowIndex, int columnIndex)
		{
			switch (rowType)
			{
				case RowType.DynamicRow:
					return dynamicTable.GetCell(columnIndex);

				case RowType.StaticHeaderRow:
					return dynamicTable.GetHeaderCell(rowIndex, columnIndex);

				case RowType.StaticFooterRow:
					return dynamicTable.GetFooterCell(rowIndex, columnIndex);

				default:
					return null;
			}
		}

		private void CreateFooterRowsMap(TableMapsContainer tableColumnsMapContainer, IDynamicTable dynamicTable, DataPath absoluteDataPath, TableColumnsMap tableColumnsMap)
		{
			_tableRowsDismensions.Clear();

			double oldFontModification = tableColumnsMap.FontModificationValue;
			// Without footer font change, the footer is measured at zero modification. The saved
			// value is restored at the end so the next retry keeps its accumulated value.
			if (!dynamicTable.FooterFontSizeChange)
			{
				tableColumnsMap.FontModificationValue = 0.0f;
			}

			for (int rowIndex = 0; rowIndex < dynamicTable.FooterRowCount; rowIndex++)
			{
				RowDismensions dismention = new RowDismensions(rowIndex, dynamicTable.FooterRows[rowIndex].PrintableHeight, GetRowHeight(dynamicTable, absoluteDataPath, rowIndex, RowType.StaticFooterRow, dynamicTable.FooterRows[rowIndex].PrintableHeight, tableColumnsMap));
				_tableRowsDismensions.Add(rowIndex, dismention);
			}

			TableRowsMap tableRowsMap = CreateDynamicTableRowsMap();
			// Footer height is the designed footer height plus the footer map total;
			// CheckFooterHeight then reads it together with the header height.
			RequiredFooterHeight = dynamicTable.PrintableFooterHeight + tableRowsMap.TotalModificationValue;

			if (!dynamicTable.AllowSeparateStaticRows)
				CheckFooterHeight(dynamicTable);

			tableColumnsMapContainer.AddFooterRowsMap(tableRowsMap, absoluteDataPath.ToString());

			tableColumnsMap.FontModificationValue = oldFontModification;
		}

		private void CreateHeaderRowsMap(TableMapsContainer tableColumnsMapContainer, IDynamicTable dynamicTable, DataPath absoluteDataPath, TableColumnsMap tableColumnsMap)
		{
			_tableRowsDismensions.Clear();

			double oldFontModification = tableColumnsMap.FontModificationValue;
			// Same save, zero and restore handling as the footer, controlled by the header flag.
			if (!dynamicTable.HeaderFontSizeChange)
			{
				tableColumnsMap.FontModificationValue = 0.0f;
			}

			for (int rowIndex = 0; rowIndex < dynamicTable.HeaderRowCount; rowIndex++)
			{
				RowDismensions dismention = new RowDismensions(rowIndex, dynamicTable.HeaderRows[rowIndex].PrintableHeight, GetRowHeight(dynamicTable, absoluteDataPath, rowIndex, RowType.StaticHeaderRow, dynamicTable.HeaderRows[rowIndex].PrintableHeight, tableColumnsMap));
				_tableRowsDismensions.Add(rowIndex, dismention);
			}

			TableRowsMap tableRowsMap = CreateDynamicTableRowsMap();

			// The data-row limits read this value, so it must be set before CreateDynamicRowsMap
			// runs.
			RequiredHeaderHeight = dynamicTable.PrintableHeaderHeight + tableRowsMap.TotalModificationValue;

			if (!dynamicTable.AllowSeparateStaticRows)
				CheckHeaderHeight(dynamicTable);


			tableColumnsMapContainer.AddHeaderRowsMap(tableRowsMap, absoluteDataPath.ToString());

			tableColumnsMap.FontModificationValue = oldFontModification;
		}

		/// <summary>
		/// Rows are added to the first page while the running total stays strictly below the
		/// first-page limit. From the first row that does not fit, that row and every later row are
		/// checked against the additional-page limit. Example: with a limit of 100 and rows of 40,
		/// 40 and 30, the total 80+30=110 is not below 100, so the third row starts the
		/// additional-page part. A row taller than its page's limit requests a font change.
		/// </summary>
		private void CreateDynamicRowsMap(TableMapsContainer tableColumnsMapContainer, IDynamicTable dynamicTable, DataPath absoluteDataPath, TableColumnsMap tableColumnsMap)
		{
			_tableRowsDismensions.Clear();

			int rowsCount = DataExtractor.GetChildCount(absoluteDataPath);

			TotalRowsCount = rowsCount;
			double tableHeight = 0.0f;
			bool fitOnFirstPage = true;
			_fontModificationIsRequired = false;
			for (int rowIndex = 0; rowIndex < rowsCount; rowIndex++)
			{
				DataPath absoluteRowPath = BoundToUtil.GetIndexedPath(absoluteDataPath, rowIndex);

				double rowHeight = GetRowHeight(dynamicTable, absoluteRowPath, rowIndex, RowType.DynamicRow, dynamicTable.PrintableDefaultRowHeight, tableColumnsMap);
				if (tableHeight + rowHeight < MaxDynamicRowsTotalHeightOnFirstPage && fitOnFirstPage)
				{
					tableHeight += rowHeight;
				}
				else
				{
					fitOnFirstPage = false;
				}

				if (fitOnFirstPage)
				{
					if (rowHeight > MaxDynamicRowsTotalHeightOnFirstPage)
					{
						_fontModificationIsRequired = true;
					}
				}
				else
				{
					if (rowHeight > MaxDynamicRowsTotalHeightOnAdditionalPage)
					{
						_fontModificationIsRequired = true;
					}
				}
				// Data rows are compared against the table's default row height, not a per-row
				// designed height.
				RowDismensions dismention = new RowDismensions(rowIndex, dynamicTable.PrintableDefaultRowHeight, rowHeight);
				_tableRowsDismensions.Add(rowIndex, dismention);
			}

			tableColumnsMapContainer.AddDynamicRowsMap(CreateDynamicTableRowsMap(), absoluteDataPath.ToString());
		}

		/// <summary>
		/// A row needing more height gets a positive value and a row with spare height gets a
		/// negative one. Example: designed 20 and required 28 give +8; designed 20 and required 15
		/// give -5. Rows that match exactly get no entry.
		/// </summary>
		private TableRowsMap CreateDynamicTableRowsMap()
		{
			TableRowsMap tableRowsMap = new TableRowsMap();
			foreach (RowDismensions dismension in _tableRowsDismensions.Values)
			{
				if (dismension.MustBeExtend)
				{
					tableRowsMap.SetModificationValue(dismension.RowIndex, dismension.AbsoluteDifference);
				}
				if (dismension.CanBeReduced)
				{
					tableRowsMap.SetModificationValue(dismension.RowIndex, -dismension.Difference);
				}
			}

			return tableRowsMap;
		}


		/// <summary>
		/// Only the first-page height is set here, since static tables use no additional-page
		/// limit.
		/// </summary>
		internal void CreateTableRowsMap(TableMapsContainer tableColumnsMapContainer, IStaticTable staticTable, DataPath absoluteDataPath, TableColumnsMap tableColumnsMap)
		{
			_tableHeightOnFirstPage = (staticTable as IPrintableGeometryInfo).PrintableSize.Height;
			do
			{
				_fontModificationIsRequired = false;
				CreateStaticTableRowsMap(tableColumnsMapContainer, staticTable, absoluteDataPath, tableColumnsMap);
				if (_fontModificationIsRequired)
				{
					tableColumnsMap.FontModificationValue += 0.5;
				}
			}
			while (_fontModificationIsRequired && staticTable.FontSizeChangeMode == FontSizeChangeMode.DynamicFitWithTheSameTableSizes);
		}

		/// <summary>
		/// Only FlexibleHeight rows take part. Fixed rows get no entry and neither give nor receive
		/// height. The map is stored in the container's header-row slot under the data path.
		/// </summary>
		private void CreateStaticTableRowsMap(TableMapsContainer tableColumnsMapContainer, IStaticTable staticTable, DataPath absoluteDataPath, TableColumnsMap tableColumnsMap)
		{
			_tableRowsDismensions.Clear();
			double oldFontModification = tableColumnsMap.FontModificationValue;

			for (int rowIndex = 0; rowIndex < staticTable.PrintableRows.Count; rowIndex++)
			{
				if (staticTable.PrintableRows[rowIndex].FlexibleHeight)
				{
					RowDismensions dismention = new RowDismensions(rowIndex, staticTable.PrintableRows[rowIndex].PrintableHeight, GetRowHeight(staticTable, absoluteDataPath, rowIndex, RowType.StaticRow, staticTable.PrintableRows[rowIndex].PrintableHeight, tableColumnsMap));
					_tableRowsDismensions.Add(rowIndex, dismention);
				}
			}

			TableRowsMap tableRowsMap = CreateStaticTableRowsMap();
			tableColumnsMapContainer.AddHeaderRowsMap(tableRowsMap, absoluteDataPath.ToString());
			tableColumnsMap.FontModificationValue = oldFontModification;
		}

		/// <summary>
		/// The first pass lets every row that needs more height borrow from the others. Any row
		/// still short requests a font change. The second pass records each flexible row's change
		/// from its designed height. Borrowing moves equal amounts between rows, so the changes
		/// always sum to zero and the total table height is kept.
		/// </summary>
		private TableRowsMap CreateStaticTableRowsMap()
		{
			TableRowsMap tableRowsMap = new TableRowsMap();
			bool result;

			foreach (RowDismensions dismension in _tableRowsDismensions.Values)
			{
				if (dismension.MustBeExtend)
				{
					result = ExtendRow(dismension.RowIndex);
					if (!result)
					{
						_fontModificationIsRequired = true;
					}
				}
			}

			foreach (RowDismensions dismension in _tableRowsDismensions.Values)
			{
				tableRowsMap.SetModificationValue(dismension.RowIndex, dismension.ModificationValue);				
			}

			return tableRowsMap;
		}

		/// <summary>
		/// Walks the other rows with spare height in the dictionary's enumeration order, taking the
		/// smaller of the need and the spare each time. Example: a need of 10 takes 5 from a row
		/// with 5 spare, then 5 from a row with 10 spare, and returns true. Returns false if the
		/// row is still short after all donors.
		/// </summary>
		private bool ExtendRow(int rowIndex)
		{
			foreach (RowDismensions reducedDismention in _tableRowsDismensions.Values)
			{
				if (reducedDismention.RowIndex != rowIndex && reducedDismention.CanBeReduced)
				{
					if ((-_tableRowsDismensions[rowIndex].Difference) >= reducedDismention.Difference)
					{
						_tableRowsDismensions[rowIndex].Height += reducedDismention.Difference;
						reducedDismention.Height -= reducedDismention.Difference;
					}
					else
					{
						reducedDismention.Height -= (-_tableRowsDismensions[rowIndex].Difference);
						_tableRowsDismensions[rowIndex].Height += (-_tableRowsDismensions[rowIndex].Difference);
					}

					if (!_tableRowsDismensions[rowIndex].MustBeExtend)
					{
						return true;
					}
				}
			}

			if (_tableRowsDismensions[rowIndex].MustBeExtend)
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Throws when the header needs more height than the table area on the first page, or on
		/// additional pages when the header repeats. Otherwise it returns true.
		/// </summary>
		private bool CheckHeaderHeight(IDynamicTable dynamicTable)
		{
			IPrintableGeometryInfo dynamicTableGeometries = dynamicTable as IPrintableGeometryInfo;
			double dynamicTableRangeOnFirsPage = dynamicTableGeometries.PrintableSize.Height;
			double dynamicTableRangeOnAdditionalPage = dynamicTable.PrintableSizeOnAdditionalPage.Height;
			double requiredHeaderHeight = double.IsNaN(this.RequiredHeaderHeight) ? 0.0f : this.RequiredHeaderHeight;

			if (dynamicTableRangeOnFirsPage < requiredHeaderHeight)
			{
				throw new Exception("Ошибка выгрузки динамической таблицы: в результате динамического распределения ширины колонок шапка таблицы имеет размер, больший чем размер динамической таблицы на первой странице.");
			}
			if (dynamicTable.RepeatHeader)
			{
				if (dynamicTableRangeOnAdditionalPage < requiredHeaderHeight)
				{
					throw new Exception("Ошибка выгрузки динамической таблицы: в результате динамического распределения ширины колонок шапка таблицы имеет размер, больший чем размер динамической таблицы на дополнительных страницах.");
				}
			}
			return true;
		}

		/// <summary>
		/// The first-page footer check applies only when there are no data rows. On additional
		/// pages the header height is subtracted only when the header repeats.
		/// </summary>
		private bool CheckFooterHeight(IDynamicTable dynamicTable)
		{
			IPrintableGeometryInfo dynamicTableGeometries = dynamicTable as IPrintableGeometryInfo;
			double dynamicTableRangeOnFirsPage = dynamicTableGeometries.PrintableSize.Height;
			double dynamicTableRangeOnAdditionalPage = dynamicTable.PrintableSizeOnAdditionalPage.Height;
			double requiredHeaderHeight = double.IsNaN(this.RequiredHeaderHeight) ? 0.0f : this.RequiredHeaderHeight;
			double requiredFooterHeight = double.IsNaN(this.RequiredFooterHeight) ? 0.0f : this.RequiredFooterHeight;

			if (this.TotalRowsCount == 0 && (dynamicTableRangeOnFirsPage - requiredHeaderHeight) < requiredFooterHeight)
			{
				throw new Exception("Ошибка выгрузки динамической таблицы: в результате динамического распределения ширины колонок Footer таблицы имеет размер, больший чем размер динамической таблицы на первой странице.");
			}

			if (dynamicTable.RepeatHeader)
			{
				if ((dynamicTableRangeOnAdditionalPage - requiredHeaderHeight) < requiredFooterHeight)
				{
					throw new Exception("Ошибка выгрузки динамической таблицы: в результате динамического распределения ширины колонок Footer таблицы имеет размер, больший чем размер динамической таблицы на дополнительных страницах.");
				}
			}
			else
			{
				if (dynamicTableRangeOnAdditionalPage < requiredFooterHeight)
				{
					throw new Exception("Ошибка выгрузки динамической таблицы: в результате динамического распределения ширины колонок Footer таблицы имеет размер, больший чем размер динамической таблицы на дополнительных страницах.");
				}
			}
			return true;
		}

		/// <summary>
		/// Height starts at the designed height and changes only through ExtendRow. Difference is
		/// Height minus required height: negative means the row must grow, positive means it has
		/// spare. ModificationValue is the change from the designed height. Example: designed 20
		/// and required 30 give Difference -10; after borrowing 10, ModificationValue is +10.
		/// </summary>
		private class RowDismensions
		{
			int _rowIndex;
			double _height;
			double _requiredHeight;
			double _userHeight;
			internal RowDismensions(int rowIndex, double height, double requiredHeight)
			{
				_height = height;
				_userHeight = height;
				_requiredHeight = requiredHeight;
				_rowIndex = rowIndex;
			}
			
			internal int RowIndex
			{
				get
				{
					return _rowIndex;
				}
			}

			internal double Height
			{
				get
				{
					return _height;
				}
				set
				{
					_height = value;
				}
			}

			internal double RequiredHeight
			{
				get
				{
					return _requiredHeight;
				}
			}

			internal double Difference
			{
				get
				{
					return (_height - _requiredHeight);
				}
			}

			internal double AbsoluteDifference
			{
				get 
				{
					if (Difference > 0)
						return Difference;
					else
						return -Difference;
				}
			}
			
			internal bool MustBeExtend
			{
				get
				{
					return Difference < 0;
				}
			}

			internal bool CanBeReduced
			{
				get
				{
					return Difference > 0;
				}
			}

			internal double ModificationValue
			{
				get
				{
					return _height - _userHeight;
				}
			}
		}

		private enum RowType
		{
			StaticFooterRow,
			StaticHeaderRow, 
			DynamicRow,
			StaticRow
		}
	}



}
