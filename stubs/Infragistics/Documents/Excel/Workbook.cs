// Stand-in for Infragistics.Documents.Excel, a commercial library that can't be had. It holds only
// the members that 001's ExcelInfragisticsDataManager and ExcelInfragisticsDataManagerBase call, and
// reads the workbook (.xls or .xlsx) through ExcelDataReader.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using ExcelDataReader;

namespace Infragistics.Documents.Excel
{
    public enum CellReferenceMode
    {
        A1,
        R1C1
    }

    /// <summary>
    /// A workbook read whole into memory.
    /// </summary>
    public class Workbook
    {
        /// <summary>
        /// Kept as set; GetRegion reads A1 addresses in either mode, as the templates write them.
        /// </summary>
        public CellReferenceMode CellReferenceMode { get; set; }

        public IList<Worksheet> Worksheets { get; } = new List<Worksheet>();

        public static Workbook Load(string fileName)
        {
            var workbook = new Workbook();
            using (var stream = File.OpenRead(fileName))
            using (var reader = ExcelReaderFactory.CreateReader(stream))
            {
                do
                {
                    var worksheet = new Worksheet { Name = reader.Name };
                    while (reader.Read())
                    {
                        var row = new WorksheetRow();
                        for (var i = 0; i < reader.FieldCount; i++)
                        {
                            // A date keeps its OLE Automation number, as in the file.
                            var value = reader.GetValue(i);
                            row.Cells.Add(new WorksheetCell
                            {
                                Value = value is DateTime ? ((DateTime)value).ToOADate() : value,
                                CellFormat = new WorksheetCellFormat { FormatString = reader.GetNumberFormatString(i) }
                            });
                        }
                        worksheet.Rows.Add(row);
                    }
                    workbook.Worksheets.Add(worksheet);
                }
                while (reader.NextResult());
            }
            return workbook;
        }
    }

    public class Worksheet
    {
        private static readonly Regex CellAddress = new Regex(@"^([A-Z]+)(\d+)$");

        public string Name { get; internal set; }

        public WorksheetItems<WorksheetRow> Rows { get; } = new WorksheetItems<WorksheetRow>();

        /// <summary>
        /// "B7" or "B7:F9" (A1 form); the region counts rows and columns from 0.
        /// </summary>
        public WorksheetRegion GetRegion(string address)
        {
            var corners = address.Split(':');
            var first = CellAddress.Match(corners[0]);
            var last = CellAddress.Match(corners[corners.Length - 1]);
            if (!first.Success || !last.Success)
            {
                throw new ArgumentException("Not a cell or region address: " + address, "address");
            }
            return new WorksheetRegion
            {
                Worksheet = this,
                FirstRow = int.Parse(first.Groups[2].Value) - 1,
                FirstColumn = ColumnIndex(first.Groups[1].Value),
                LastRow = int.Parse(last.Groups[2].Value) - 1,
                LastColumn = ColumnIndex(last.Groups[1].Value)
            };
        }

        private static int ColumnIndex(string letters)
        {
            var column = 0;
            foreach (var letter in letters)
            {
                column = column * 26 + letter - 'A' + 1;
            }
            return column - 1;
        }
    }

    /// <summary>
    /// Rows of a sheet or cells of a row, 0-based; an index past the data gives an empty item.
    /// </summary>
    public class WorksheetItems<T> : IEnumerable<T> where T : new()
    {
        private readonly List<T> _items = new List<T>();

        public T this[int index]
        {
            get { return index < _items.Count ? _items[index] : new T(); }
        }

        internal void Add(T item)
        {
            _items.Add(item);
        }

        public IEnumerator<T> GetEnumerator()
        {
            return _items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class WorksheetRow
    {
        public WorksheetItems<WorksheetCell> Cells { get; } = new WorksheetItems<WorksheetCell>();
    }

    public class WorksheetCell
    {
        public object Value { get; internal set; }

        public WorksheetCellFormat CellFormat { get; internal set; }
    }

    public class WorksheetCellFormat
    {
        public string FormatString { get; internal set; }
    }

    public class WorksheetRegion
    {
        public Worksheet Worksheet { get; internal set; }

        public int FirstRow { get; internal set; }

        public int LastRow { get; internal set; }

        public int FirstColumn { get; internal set; }

        public int LastColumn { get; internal set; }
    }
}
