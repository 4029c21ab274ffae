/*
 * Reads a text value from one sheet according to a path expression. Parts separated by ';' are
 * taken in order, and each appends to or rewrites one result string. A part may be a quoted
 * literal, a rectangular range sampled at a fixed row and column step, a [[...]] operator applied
 * to the text built so far, or a single cell address. A non-zero parallax shifts the trailing row
 * number of each address before reading. The final result is trimmed and loses trailing '-' and
 * '.' characters.
 */
using System;
using System.Text.RegularExpressions;
using Jalmevo.WELTERIX.DocEngine.Interaction.Exceptions;
using RalleTro.WELTERIX.DocEngine.Transformation.Excel.ExcelImporterBL.ExcelDataManager;

namespace RalleTro.WELTERIX.DocEngine.Transformation.Excel.ExcelImporterBL
{
    public class ExcelValueGetter
    {
        /// <summary>
        /// These are the default sampling steps for ranges without a "(rows,columns)" suffix: every
        /// second row and every third column.
        /// </summary>
        private const int RangeDefaultRowCycle = 2;
        private const int RangeDefaultColumnCycle = 3;
        /// <summary>
        /// Matches the run of digits at the end of an address, such as the row number "10" in
        /// "B10".
        /// </summary>
        private static readonly Regex ParallaxRegex = new Regex(@"\d\d*$");
        private object _sheet;
        private IExcelReader _excelReader;

        public ExcelValueGetter(IExcelReader excelReader, object sheet)
        {
            this._sheet = sheet;
            _excelReader = excelReader;
        }

        public string GetValue(string sourcePath)
        {
            return GetValue(sourcePath, 0);
        }

        /// <summary>
        /// Branch order decides what a part is: a quoted literal wins even if it contains ':', and
        /// any other part containing ':' is taken as a range before the [[...]] and single-cell
        /// checks.
        /// </summary>
        public string GetValue(string sourcePath, int parallax)
        {
            var result = "";
            if (String.IsNullOrEmpty(sourcePath))
            {
                return result;
            }
            string[] valuePaths = sourcePath.Split(";".ToCharArray());
            foreach (string oneChunk in valuePaths)
            {
                string currentRange = oneChunk.Trim();
                if (currentRange.StartsWith("'") && currentRange.EndsWith("'"))
                {
                    // All single quotes are removed, including any inside the literal.
                    result += currentRange.Replace("'", "");
                }
                else if (currentRange.Contains(":"))
                {
                    string startRangePath = currentRange.Split(":".ToCharArray())[0];
                    string endRangePath = currentRange.Split(":".ToCharArray())[1];
                    int currentCycleRowDelta = RangeDefaultRowCycle;
                    int currentCycleColumnDelta = RangeDefaultColumnCycle;
                    if (endRangePath.Contains("("))
                    {
                        // For "A1:F9(1,2)" the suffix gives a row step of 1 and a column step of
                        // 2, and the end address becomes "F9". The suffix is stripped before
                        // ApplyParallax, which needs the row digits at the end.
                        string cycleDescribe = endRangePath.Split("(".ToCharArray())[1].Split(")".ToCharArray())[0];
                        currentCycleRowDelta = Int16.Parse(cycleDescribe.Split(",".ToCharArray())[0]);
                        currentCycleColumnDelta = Int16.Parse(cycleDescribe.Split(",".ToCharArray())[1]);
                        endRangePath = endRangePath.Split("(".ToCharArray())[0];
                    }
                    startRangePath = ApplyParallax(startRangePath, parallax);
                    endRangePath = ApplyParallax(endRangePath, parallax);
                    var range = _excelReader.GetRange(_sheet, startRangePath, endRangePath);                    
                    object[,] values = _excelReader.GetRangeValues(range);
                    // These are the last sampled offsets. Example: 5 rows with step 2 give rowEnd
                    // 2, sampling rows 1, 3 and 5. 7 columns with step 3 give columnEnd 2,
                    // sampling columns 1, 4 and 7. The values array is indexed from 1.
                    int rowEnd = (_excelReader.GetRowsCount(range)-1) / currentCycleRowDelta;
                    int columnEnd = (_excelReader.GetColumnsCount(range)-1) / currentCycleColumnDelta;
                    string previousCellValue = "";
                    bool rangeEnded = false;
                    for (int i = 0; i <= rowEnd && !rangeEnded; i++)
                    {
                        for (int j = 0; j <= columnEnd; j++)
                        {
                            // Так как диапазон один и тот же, то лучше хранить строковую переменную, чтобы не выполнять несколько раз запрос к excel интеропу
                            var currentCellValue = Convert.ToString(values[(i * currentCycleRowDelta) + 1, (j * currentCycleColumnDelta) + 1]);
                            // Two consecutive sampled cells reading "-" end the whole range, not
                            // just the current row.
                            if (previousCellValue.Equals("-") && currentCellValue.Equals("-"))
                            {
                                rangeEnded = true;
                                break;
                            }
                            // Empty cells become a single space, and a run of empty cells adds
                            // only one, so gaps collapse to one separator.
                            var previousCellIsEmpty = previousCellValue.Equals(" ");
                            previousCellValue = (String.IsNullOrEmpty(currentCellValue) ? " " : currentCellValue);
                            if (!previousCellValue.Equals(" ") || !previousCellIsEmpty)
                            {
                                result += previousCellValue;
                            }
                        }
                    }
                    // This trims everything accumulated so far, including text from earlier parts.
                    result = result.Trim().TrimEnd("-.".ToCharArray());
                }
                else if (currentRange.StartsWith("[[") && currentRange.EndsWith("]]"))
                {
                    string op = currentRange.Replace("[[", "").Replace("]]", "");
                    if (op.Contains("|"))
                    {
                        // "pattern|n" keeps only the n-th match, counting from 0, of the pattern
                        // in the text so far; with fewer matches the result becomes empty.
                        var rex = new Regex(op.Split("|".ToCharArray())[0]);
                        short num = Int16.Parse(op.Split("|".ToCharArray())[1]);
                        var matches = rex.Matches(result);
                        try
                        {
                            result = (String.IsNullOrEmpty(matches[num].ToString())) ? "" : matches[num].ToString();
                        }
                        catch (ArgumentOutOfRangeException)
                        {
                            result = "";
                        }
                    } 
                    else if (op.Equals("ROUND"))
                    {
                        if (!String.IsNullOrEmpty(result))
                        {
                            try
                            {
                                // Math.Round without a mode rounds halves to even, so 2.5 gives 2
                                // and 3.5 gives 4; text that does not parse is left as it is.
                                double dres = Math.Round(Double.Parse(result));
                                result = dres.ToString();
                            }
                            catch (FormatException)
                            {
                            }
                        }
                    }
                    else if (op.Equals("TODEC"))
                    {
                        if (!String.IsNullOrEmpty(result))
                        {
                            // The value is rounded to two decimals: '.' becomes ',' before
                            // Double.Parse, which uses the current culture, and any ',' in the
                            // printed result is turned back into '.'.
                            result = result.Replace('.',',');  
                            try
                            {
                                double dres = Math.Round(Double.Parse(result), 2);
                                result = dres.ToString();
                            }
                            catch (FormatException)
                            {
                            }
                            result = result.Replace(',', '.');  
                        }
                    }
                    else if (op.Equals("SHEETNAME"))
                    {
                        // The name is appended rather than replacing the result, so it follows
                        // whatever earlier parts produced.
                        result += _excelReader.GetSheetName(_sheet);
                    }
                }
                else
                {
                    // Single cells get the same parallax shift as range corners.
                    var cellPath = ApplyParallax(currentRange, parallax);
                    var range = _excelReader.GetRange(_sheet, cellPath);
                    result += _excelReader.GetSingleValue(range);
                }
            }

            return result.Trim().TrimEnd("-.".ToCharArray());
        }

        /// <summary>
        /// Adds parallax to the trailing row number: "B10" with parallax 3 becomes "B13"; with
        /// parallax 0 the address is returned untouched.
        /// </summary>
        private string ApplyParallax(string range, int parallax)
        {
            if (parallax == 0)
            {
                return range;
            }
            MatchCollection matches = ParallaxRegex.Matches(range);
            return ParallaxRegex.Replace(range, (Int32.Parse(matches[0].ToString()) + parallax).ToString());
        }
    }
}
