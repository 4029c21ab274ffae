/*
 * Presents several IExcelReader instances as one reader whose sheets follow one another in the
 * order the readers are enumerated. The sheet count is the sum over all readers. A global sheet
 * index is mapped to one reader by subtracting each earlier reader's count.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace RalleTro.WELTERIX.DocEngine.Transformation.Excel.ExcelImporterBL.ExcelDataManager
{
    public class MultipleFilesExcelReader : ExcelInfragisticsDataManagerBase
    {
        private readonly IEnumerable<IExcelReader> _readers;

        public MultipleFilesExcelReader(IEnumerable<IExcelReader> readers)
        {
            _readers = readers;
        }

        public override int GetSheetsCount()
        {
            return _readers.Sum(r => r.GetSheetsCount());
        }

        /// <summary>
        /// Indices appear to be 1-based per reader, since an index equal to a reader's count stays
        /// with that reader. For example, with readers of 3 and 2 sheets, index 5 becomes 2 and
        /// goes to the second reader. An index past the total throws.
        /// </summary>
        public override object GetSheet(int sheetIndex)
        {
            var updatedSheetIndex = sheetIndex;
            foreach (var reader in _readers)
            {
                var sheetsCount = reader.GetSheetsCount();
                if (updatedSheetIndex <= sheetsCount)
                {
                    return reader.GetSheet(updatedSheetIndex);
                }
                updatedSheetIndex -= sheetsCount;
            }
            throw new ArgumentOutOfRangeException();
        }

        /// <summary>
        /// Deletes nothing; any cleanup is left to the wrapped readers.
        /// </summary>
        protected override void Delete()
        {
            //do nothing
        }
    }
}
