/*
 * Reads Excel worksheets through the Infragistics library for the ExcelReaderBase contract, which
 * passes sheets and ranges around as plain objects. Each method first casts its argument to a
 * Worksheet or a WorksheetRegion and throws ArgumentException if the cast fails. GetRange turns
 * cell addresses into a region. The other methods read that region's size, its values as an array,
 * or its text as one string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Infragistics.Documents.Excel;

namespace RalleTro.WELTERIX.DocEngine.Transformation.Excel.ExcelImporterBL.ExcelDataManager
{
    public abstract class ExcelInfragisticsDataManagerBase : ExcelReaderBase
    {
        /// <summary>
        /// Counts what the sheet's Rows collection yields by enumerating it with LINQ Count.
        /// </summary>
        public override Int32 GetRowsCountOnSheet(object workSheet)
        {
            var sheet = workSheet as Infragistics.Documents.Excel.Worksheet;
            if (sheet == null)
            {
                throw new ArgumentException("workSheet не является экземляром типa Infragistics.Documents.Excel.Worksheet", "workSheet");
            }
            // ReSharper disable once PossibleMultipleEnumeration
            return sheet.Rows.Count();
        }

        public override String GetSheetName(object workSheet)
        {
            var sheet = workSheet as Infragistics.Documents.Excel.Worksheet;
            if (sheet == null)
            {
                throw new ArgumentException("workSheet не является экземляром типa Infragistics.Documents.Excel.Worksheet", "workSheet");
            }
            return sheet.Name;
        }

        /// <summary>
        /// Joins the two addresses into one region reference, so "A1" and "C4" become "A1:C4".
        /// </summary>
        public override Object GetRange(object workSheet, String rangeStart, String rangeEnd)
        {
            var sheet = workSheet as Infragistics.Documents.Excel.Worksheet;
            if (sheet == null)
            {
                throw new ArgumentException("workSheet не является экземляром типa Infragistics.Documents.Excel.Worksheet", "workSheet");
            }
            return sheet.GetRegion(string.Format("{0}:{1}", rangeStart, rangeEnd));
        }

        /// <summary>
        /// Passes the cell as both corners, so "C5" becomes the one-cell region "C5:C5".
        /// </summary>
        public override Object GetRange(object workSheet, String cell)
        {
            return GetRange(workSheet, cell, cell);
        }

        /// <summary>
        /// Format-string prefixes that mark a cell as a date. The first has an escaped dot and the
        /// second a plain one.
        /// </summary>
        private static readonly IEnumerable<string> DateFormatsAsString = new List<string> { "dd\\.mm\\.yy", "dd.mm.yy" };

        public override object[,] GetRangeValues(object range)
        {
            var worksheetRegion = range as Infragistics.Documents.Excel.WorksheetRegion;
            if (worksheetRegion == null)
            {
                throw new ArgumentException("worksheetRegion не является экземляром типa Infragistics.Documents.Excel.WorksheetRegion", "range");
            }
            // The array is one larger than the region in each dimension. Row 0 and column 0 stay
            // null, and values are stored from index 1. For example, region rows 3..5 give 4 array
            // rows, of which 1..3 are filled.
            var result = new object[worksheetRegion.LastRow - worksheetRegion.FirstRow + 2, worksheetRegion.LastColumn - worksheetRegion.FirstColumn + 2];
            for (int j = worksheetRegion.FirstColumn; j <= worksheetRegion.LastColumn; j++)
            {
                for (int i = worksheetRegion.FirstRow; i <= worksheetRegion.LastRow; i++)
                {

                    result[i - worksheetRegion.FirstRow + 1, j - worksheetRegion.FirstColumn + 1] = worksheetRegion.Worksheet.Rows[i].Cells[j].Value;
                }
            }
            return result;
        }

        /// <summary>
        /// Both bounds are inclusive, so rows 3..5 count as 3.
        /// </summary>
        public override int GetRowsCount(object range)
        {
            var worksheetRegion = range as Infragistics.Documents.Excel.WorksheetRegion;
            if (worksheetRegion == null)
            {
                throw new ArgumentException("worksheetRegion не является экземляром типa Infragistics.Documents.Excel.WorksheetRegion", "range");
            }
            return worksheetRegion.LastRow - worksheetRegion.FirstRow + 1;
        }

        public override int GetColumnsCount(object range)
        {
            var worksheetRegion = range as Infragistics.Documents.Excel.WorksheetRegion;
            if (worksheetRegion == null)
            {
                throw new ArgumentException("worksheetRegion не является экземляром типa Infragistics.Documents.Excel.WorksheetRegion", "range");
            }
            return worksheetRegion.LastColumn - worksheetRegion.FirstColumn + 1;
        }

        /// <summary>
        /// Concatenates the values of every cell with no separator, going down each column before
        /// moving to the next column.
        /// </summary>
        public override string GetSingleValue(object range)
        {
            var worksheetRegion = range as Infragistics.Documents.Excel.WorksheetRegion;
            if (worksheetRegion == null)
            {
                throw new ArgumentException("worksheetRegion не является экземляром типa Infragistics.Documents.Excel.WorksheetRegion", "range");
            }

            var sb = new StringBuilder();

            for (int j = worksheetRegion.FirstColumn; j <= worksheetRegion.LastColumn; j++)
            {
                for (int i = worksheetRegion.FirstRow; i <= worksheetRegion.LastRow; i++)
                {
                    var cell = worksheetRegion.Worksheet.Rows[i].Cells[j];
                    // The format test is a case-insensitive prefix match, so longer formats that
                    // start with a listed pattern also count as dates.
                    if (cell.CellFormat != null && cell.CellFormat.FormatString != null && DateFormatsAsString.Any(f => cell.CellFormat.FormatString.StartsWith(f, StringComparison.OrdinalIgnoreCase)))
                    {
                        // A date-formatted cell that is null or whitespace adds nothing to the
                        // result.
                        if (cell.Value != null && !string.IsNullOrWhiteSpace(cell.Value.ToString()))
                        {

                            try
                            {
                                // Convert.ToInt32 rounds the stored serial number, dropping any
                                // time of day. FromOADate then turns the day count into a date,
                                // written as day.month.four-digit year.
                                var n = Convert.ToInt32(cell.Value);
                                var date = DateTime.FromOADate(n);
                                sb.Append(date.ToString("dd.MM.yyyy"));
                            }
                            catch (Exception)
                            {
                                // If the value cannot be converted or the date is out of range,
                                // the raw value is appended instead.
                                sb.Append(cell.Value);
                            }
                        }
                    }
                    else
                    {
                        sb.Append(cell.Value);
                    }
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Holds no resources here, so there is nothing to release.
        /// </summary>
        public override void Close()
        {
            

        }
    }
}
