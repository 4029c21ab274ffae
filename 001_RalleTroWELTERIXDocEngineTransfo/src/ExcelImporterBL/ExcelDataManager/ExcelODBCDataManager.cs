/*
 * Reads an Excel workbook through the ODBC Excel driver and answers cell lookups from in-memory
 * copies of its tables. The constructor loads every table the driver lists into a DataTable and
 * then closes the connection, so later calls only index into _content, and Close has nothing to
 * release. A sheet handle is just the 1-based sheet number. The nested Range turns A1-style cell
 * names into 0-based column and row indexes, which GetRangeValues and GetSingleValue clip to the
 * loaded table.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Transactions;

namespace RalleTro.WELTERIX.DocEngine.Transformation.Excel.ExcelImporterBL.ExcelDataManager
{
    /// <summary>
    /// Класс, представляющий API работы с Excel-файлом.
    /// </summary>
    [Obsolete]
    public class ExcelODBCDataManager : ExcelReaderBase
    {
        /// <summary>
        /// Путь до Excel-файла.
        /// </summary>
        protected string tempFilePath;

        /// <summary>
        /// Коллекция строк книги.
        /// </summary>
        private readonly List<DataTable> _content = new List<DataTable>();

        /// <summary>
        /// Конструктор класса.
        /// </summary>
        /// <param name="filePath">Путь до Excel-файла.</param>
        public ExcelODBCDataManager(string filePath)
        {
            tempFilePath = filePath;
            // Doubled braces in the format string produce literal braces around the driver name.
            var connectionString = string.Format(@"Driver={{Microsoft Excel Driver (*.xls, *.xlsx, *.xlsm, *.xlsb)}};DBQ={0}", filePath);
            // Suppress makes the read run outside any ambient transaction the caller may have
            // open.
            using (var transaction = new TransactionScope(TransactionScopeOption.Suppress))
            {
                using (var connection = new OdbcConnection(connectionString))
                {
                    connection.Open();
                    // Each row of the "Tables" schema describes one table, and its column 2 holds
                    // the table name used as the SELECT target.
                    var schema = connection.GetSchema("Tables");
                    foreach (DataRow row in schema.Rows)
                    {
                        // Any closing bracket in the name is doubled so the name stays inside the
                        // [ ] quoting.
                        using (var command = new OdbcCommand(string.Format("SELECT * FROM [{0}]", row[2].ToString().Replace("]", "]]")), connection))
                        using (var adapter = new OdbcDataAdapter(command))
                        {
                            var table = new DataTable();
                            adapter.Fill(table);
                            // Tables are appended in schema order, so a position in _content is
                            // the sheet number minus one.
                            _content.Add(table);
                        }
                    }
                    transaction.Complete();
                }
            }
        }

        /// <summary>
        /// Получает кол-во листов в книге.
        /// </summary>
        /// <returns>Кол-во листов в книге.</returns>
        public override int GetSheetsCount()
        {
            return _content.Count;
        }

        /// <summary>
        /// Получает лист.
        /// </summary>
        /// <param name="sheetIndex">Номер листа.</param>
        /// <returns>Лист.</returns>
        public override object GetSheet(int sheetIndex)
        {
            // The number itself serves as the sheet handle, and Range subtracts one from it, so
            // sheet 1 reads _content[0].
            return sheetIndex;
        }

        public override int GetRowsCountOnSheet(object workSheet)
        {
            throw new NotImplementedException();
        }

        public override string GetSheetName(object workSheet)
        {
            throw new NotImplementedException();
        }        

        public override object GetRange(object WorkSheet, string RangeStart, string RangeEnd)
        {
            return new Range(WorkSheet, RangeStart, RangeEnd);
        }

        public override object GetRange(object WorkSheet, string Cell)
        {
            return new Range(WorkSheet, Cell);
        }

        public override object[,] GetRangeValues(object Range)
        {
            var range = Range as Range;
            // The extra row and column keep the result 1-based like Excel's Value2 arrays, and
            // index 0 stays null.
            var result = new object[range.Rows + 1, range.Columns + 1];
            // A range that reaches past the loaded columns or rows is clipped, and the cells
            // beyond are left null instead of throwing; for example, a 3-row table with range rows
            // 0..9 reads only rows 0..2.
            var columnsLimit = Math.Min(range.EndColumn, _content[range.SheetIndex].Columns.Count - 1);
            var rowsLimit = Math.Min(range.EndRow, _content[range.SheetIndex].Rows.Count - 1);
            for (var c = range.StartColumn; c <= columnsLimit; c++)
            {
                for (var r = range.StartRow; r <= rowsLimit; r++)
                {
                    // r - StartRow + 1 maps the first row of the range to result row 1.
                    result[r - range.StartRow + 1, c - range.StartColumn + 1] = _content[range.SheetIndex].Rows[r][c];
                }
            }
            return result;
        }

        public override int GetRowsCount(object Range)
        {
            var range = Range as Range;
            return range.Rows;
        }

        public override int GetColumnsCount(object Range)
        {
            var range = Range as Range;
            return range.Columns;
        }

        public override string GetSingleValue(object Range)
        {
            var range = Range as Range;
            var result = new StringBuilder();
            // This uses the same clipping as GetRangeValues, and values are appended column by
            // column, top to bottom within each column, with no separator.
            var columnsLimit = Math.Min(range.EndColumn, _content[range.SheetIndex].Columns.Count - 1);
            var rowsLimit = Math.Min(range.EndRow, _content[range.SheetIndex].Rows.Count - 1);
            for (var c = range.StartColumn; c <= columnsLimit; c++)
            {
                for (var r = range.StartRow; r <= rowsLimit; r++)
                {
                    // A DBNull cell gives an empty string from ToString, so blank cells add
                    // nothing.
                    result.Append(_content[range.SheetIndex].Rows[r][c].ToString());
                }
            }
            return result.ToString();
        }

        /// <summary>
        /// Закрывает Excel.
        /// </summary>
        public override void Close()
        {
            
        }

        protected override void Delete()
        {
            // This runs only through the base DeleteFile, after the configuration setting parses
            // as true.
            File.Delete(tempFilePath);
        }

        private class Range
        {
            /// <summary>
            /// A letter's position in this list plus one is its digit value in the column name.
            /// </summary>
            private readonly List<char> _chars = new List<char>(new[] { 'A', 'B', 'C', 'D', 'E', 'F', 'G', 'H', 'I', 'J', 'K', 'L', 'M', 'N', 'O', 'P', 'Q', 'R', 'S', 'T', 'U', 'V', 'W', 'X', 'Y', 'Z' });

            public int SheetIndex { get; private set; }

            public int StartColumn { get; private set; }

            public int StartRow { get; private set; }

            public int EndRow { get; private set; }

            public int EndColumn { get; private set; }

            public int Columns { get { return EndColumn - StartColumn + 1; } }

            public int Rows { get { return EndRow - StartRow + 1; } }

            public Range(object sheet, string cell)
            {
                // The handle from GetSheet is 1-based, while SheetIndex is 0-based into _content.
                SheetIndex = (int)sheet - 1;
                StartColumn = GetHorizontalIndex(cell);
                StartRow = GetVerticalIndex(cell);
                EndColumn = StartColumn;
                EndRow = StartRow;
            }

            public Range(object sheet, string cellStart, string cellEnd)
            {
                SheetIndex = (int)sheet - 1;
                StartColumn = GetHorizontalIndex(cellStart);
                StartRow = GetVerticalIndex(cellStart);
                EndColumn = GetHorizontalIndex(cellEnd);
                EndRow = GetVerticalIndex(cellEnd);
                // The swaps make Start <= End on both axes, so "C5","A3" gives columns 0..2 and
                // rows 1..3.
                if (StartColumn > EndColumn)
                {
                    var temp = StartColumn;
                    StartColumn = EndColumn;
                    EndColumn = temp;
                }
                if (StartRow > EndRow)
                {
                    var temp = StartRow;
                    StartRow = EndRow;
                    EndRow = temp;
                }
            }

            private int GetVerticalIndex(string cell)
            {
                // The first run of digits in the cell name is the sheet row number.
                var regex = Regex.Match(cell, @"\d+");
                var vertical = int.Parse(regex.Value);
                if (vertical == 1)
                {
                    throw new NotSupportedException("ODBC-провайдер работы с Excel не умеет получать данные из первой строки книги =(");
                }
                // Sheet row 1 is rejected above, and row 2 maps to DataTable row 0, so "B5" gives
                // row 3.
                return vertical - 2;
            }

            private int GetHorizontalIndex(string cell)
            {
                // The first run of non-digits holds the column letters.
                var regex = Regex.Match(cell, @"[^\d]+");
                var weight = 1;
                var result = 0;
                // The letters are read right to left in base 26 with A=1: "B" gives 2 and "AA"
                // gives 1*1 + 1*26 = 27, and subtracting one yields the 0-based values 1 and 26.
                for (var i = regex.Value.Length - 1; i >= 0; i--)
                {
                    result += (_chars.IndexOf(regex.Value[i]) + 1) * weight;
                    weight *= 26;
                }
                return result - 1;
            }
        }
    }
}
