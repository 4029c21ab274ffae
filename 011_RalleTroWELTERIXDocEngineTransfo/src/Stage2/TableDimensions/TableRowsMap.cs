/*
 * Row-height changes keyed by row index, built on TableMapBase, plus the start index and count of
 * the dynamic rows and a cached sum of all changes.
 */
using System.Windows;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage2.TableDimensions
{
	internal class TableRowsMap: TableMapBase
	{
		double _totalModificationValue = double.NaN;

		internal TableRowsMap()
		{
			DynamicRowsStartIndex = 0;
		}

		internal int DynamicRowsStartIndex
		{
			get;
			set;
		}

		internal int DynamicRowsCount
		{
			get;
			set;
		}
		/// <summary>
		/// The sum is computed on first read and then kept, using NaN as the not-yet-computed
		/// marker. It must be read only after all values are set, since later changes are not
		/// reflected.
		/// </summary>
		internal double TotalModificationValue
		{
			get 
			{
				if (double.IsNaN(_totalModificationValue))
				{ 
					_totalModificationValue = GetTotalModificationValue();
				}
				return _totalModificationValue;
			}
		}

		/// <summary>
		/// Adds the values for indexes 0 up to ModificationValuesCount minus 1.
		/// </summary>
		private double GetTotalModificationValue()
		{
			double result = 0;
			for (int key = 0; key < ModificationValuesCount; key++)
			{ 
				result = result + GetModificationValue(key);
			}
			return result;
		}

		internal int MaxRowIndex
		{
			get 
			{
				return GetMaxKey();
			}
		}

	}
}
