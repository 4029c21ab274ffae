using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security;
using System.Text;
using Ionic.Zip;

namespace WELTERIX.DocEngine.Tests.Excel
{
    /// <summary>
    /// Writes a small .xlsx: each sheet is a name and its rows from A1; a cell is text, a number,
    /// a DateTime (its serial number, formatted dd.mm.yyyy) or null (no cell).
    /// </summary>
    internal static class Xlsx
    {
        private const string Main = "http://schemas.openxmlformats.org/spreadsheetml/2006/main";
        private const string Rels = "http://schemas.openxmlformats.org/officeDocument/2006/relationships";

        public static string Write(params (string Name, object[][] Rows)[] sheets)
        {
            var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xlsx");
            using (var zip = new ZipFile())
            {
                zip.AddEntry("xl/workbook.xml", "<workbook xmlns=\"" + Main + "\" xmlns:r=\"" + Rels + "\"><sheets>" +
                    string.Concat(sheets.Select((s, i) => "<sheet name=\"" + s.Name + "\" sheetId=\"" + (i + 1) + "\" r:id=\"rId" + (i + 1) + "\"/>")) +
                    "</sheets></workbook>", Encoding.UTF8);
                zip.AddEntry("xl/_rels/workbook.xml.rels", "<Relationships xmlns=\"http://schemas.openxmlformats.org/package/2006/relationships\">" +
                    string.Concat(sheets.Select((s, i) => "<Relationship Id=\"rId" + (i + 1) + "\" Type=\"" + Rels + "/worksheet\" Target=\"worksheets/sheet" + (i + 1) + ".xml\"/>")) +
                    "</Relationships>", Encoding.UTF8);
                zip.AddEntry("xl/styles.xml", "<styleSheet xmlns=\"" + Main + "\"><numFmts count=\"1\"><numFmt numFmtId=\"164\" formatCode=\"dd.mm.yyyy\"/></numFmts>" +
                    "<cellXfs count=\"2\"><xf numFmtId=\"0\"/><xf numFmtId=\"164\" applyNumberFormat=\"1\"/></cellXfs></styleSheet>", Encoding.UTF8);
                for (var i = 0; i < sheets.Length; i++)
                {
                    zip.AddEntry("xl/worksheets/sheet" + (i + 1) + ".xml", "<worksheet xmlns=\"" + Main + "\"><sheetData>" +
                        string.Concat(sheets[i].Rows.Select((row, r) => "<row r=\"" + (r + 1) + "\">" +
                            string.Concat(row.Select((value, c) => Cell((char)('A' + c) + (r + 1).ToString(), value))) + "</row>")) +
                        "</sheetData></worksheet>", Encoding.UTF8);
                }
                zip.Save(path);
            }
            return path;
        }

        private static string Cell(string address, object value)
        {
            switch (value)
            {
                case null:
                    return "";
                case string text:
                    return "<c r=\"" + address + "\" t=\"inlineStr\"><is><t>" + SecurityElement.Escape(text) + "</t></is></c>";
                case DateTime date:
                    return "<c r=\"" + address + "\" s=\"1\"><v>" + date.ToOADate().ToString(CultureInfo.InvariantCulture) + "</v></c>";
                default:
                    return "<c r=\"" + address + "\"><v>" + Convert.ToString(value, CultureInfo.InvariantCulture) + "</v></c>";
            }
        }
    }
}
