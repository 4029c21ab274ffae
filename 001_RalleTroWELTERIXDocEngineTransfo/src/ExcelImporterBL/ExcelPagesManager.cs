/*
 * Finds the Excel pages whose cell values match the anchor conditions of an import descriptor,
 * using a forward-only cursor over the workbook. The public constructor reads anchors flagged
 * PreOperated from every sheet once and caches them per path, so GetNextSheet can test them
 * without opening the sheet again. The remaining anchors are read and compared on each candidate
 * sheet. GetManagerForGroupIteration cuts the workbook into groups, each beginning at a matching
 * sheet, and hands out child managers. These share the cache but keep their own cursor and bounds.
 * ResetSheetIndex rewinds a manager to where it started.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using RalleTro.WELTERIX.DocEngine.Transformation.Excel.ExcelImporterBL.ExcelDataManager;

namespace RalleTro.WELTERIX.DocEngine.Transformation.Excel.ExcelImporterBL
{
    internal class ExcelPagesManager
    {
        /// <summary>
        /// One anchor condition: the cell path to read and the text that the value read there must
        /// equal.
        /// </summary>
        private struct AnchorPair
        {
            public AnchorPair(string path, string value)
                : this()
            {
                Path = path;
                Value = value;
            }

            public string Path { get; private set; }
            public string Value { get; private set; }
        }

        /// <summary>
        /// Per anchor path, the value read from each sheet, indexed by zero-based sheet position;
        /// filled once by the public constructor and shared by reference with every child manager.
        /// </summary>
        private readonly Dictionary<string, List<string>> _preOperatedValues;
        /// <summary>
        /// Zero-based position where the next search starts; it moves forward except through
        /// ResetSheetIndex and the restores in GetManagerForGroupIteration.
        /// </summary>
        private int _currentPageIndex;
        /// <summary>
        /// Exclusive upper bound of the search: the sheet count for the manager built from the
        /// descriptor, the group end for a child.
        /// </summary>
        private readonly int _pageQuantity;
        private readonly IExcelReader _excelReader;
        private readonly int _firstPageIndex;


        /// <summary>
        /// Builds a child covering positions from currentPageIndex up to pageQuantity (exclusive);
        /// that start is also where ResetSheetIndex returns to.
        /// </summary>
        private ExcelPagesManager(Dictionary<string, List<string>> preOperatedValues, int currentPageIndex, int pageQuantity, IExcelReader excelReader)
        {
            _preOperatedValues = preOperatedValues;
            _currentPageIndex = currentPageIndex;
            _pageQuantity = pageQuantity;
            _excelReader = excelReader;
            _firstPageIndex = _currentPageIndex;
        }

        public ExcelPagesManager(XmlDocument importDiscriptor, IExcelReader excelReader)
        {
            _preOperatedValues = new Dictionary<string, List<string>>();
            _excelReader = excelReader;
            // Reader sheets are numbered from 1 while the cache and the cursor count from 0, hence
            // the +1 on every GetSheet call.
            _pageQuantity = _excelReader.GetSheetsCount();
            foreach (XmlNode node in importDiscriptor.GetElementsByTagName("AnchorField"))
            {
                // The flag is tested the same way as in IsPreOperated, ignoring case, so every
                // anchor matched as pre-operated is also cached for PageMatchesPreOperatedPair.
                if (node.Attributes["PreOperated"] != null && node.Attributes["PreOperated"].Value.Equals("true", StringComparison.OrdinalIgnoreCase))
                {
                    string path = node.Attributes["AnchorPath"].Value;
                    if (!_preOperatedValues.ContainsKey(path))
                    {
                        _preOperatedValues.Add(path, InitializeEmptyList(_pageQuantity));
                    }
                }
            }

            // Every sheet is opened here at construction, inside the per-path loop, so the work
            // grows with sheets times pre-operated paths.
            for (int i = 0; i < _pageQuantity; i++)
            {
                foreach (string path in _preOperatedValues.Keys)
                {
                    object sheet = _excelReader.GetSheet(i+1);
                    _preOperatedValues[path][i] = new ExcelValueGetter(_excelReader, sheet).GetValue(path);
                }
                    
            }
        }

        private static List<string> InitializeEmptyList(int pagesCount)
        {
            var list = new List<string>();
            for (int i = 0; i < pagesCount; i++)
            {
                list.Add(null);
            }
            return list;
        }

        public Object GetNextSheet(XmlNode anchorFields, XmlRepresentation representation, DataPath currentLocation, TransformationContext context)
        {
            // Sheets that fail are skipped; if nothing from the cursor to the bound matches, null
            // is returned and the cursor stays where it was.
            for (int pageIndex = _currentPageIndex; pageIndex < _pageQuantity; pageIndex++)
            {
                bool sheetOK = true;
                foreach (AnchorPair pair in GetAnchorPairs(anchorFields, true))
                {
                    // Pre-operated anchors are checked from the cache first, so a sheet that fails
                    // them is never opened here.
                    sheetOK &= PageMatchesPreOperatedPair(pageIndex, pair);
                }
                if (sheetOK)
                {
                    List<ExcelPagesManager.AnchorPair> anchorPairs = GetAnchorPairs(anchorFields, false);
                    if (anchorPairs.Count == 0)
                    {
                        // Если нет не предварительных привязок к листу, то пользователь все равно просил привязать к ближайшему листу, поэтому возвращаем
                        _currentPageIndex = pageIndex + 1;
                        return _excelReader.GetSheet(pageIndex + 1);
                    }
                    object sheet = _excelReader.GetSheet(pageIndex + 1);
                    var getter = new ExcelValueGetter(_excelReader, sheet);
                    foreach (AnchorPair pair in anchorPairs) {
                        // Сначала проверяем нужно ли вычислять выражение в условие привязки
                        string value;
                        // Values holding expressions are evaluated against the representation at
                        // currentLocation before comparing; plain values are compared as written.
                        if (context.ExpressionEvaluationNeeded(pair.Value))
                        {
                            value = context.EvaluateExpressions(representation, pair.Value, currentLocation);
                        }
                        else
                        {
                            value = pair.Value;
                        }
                        // GetValue trims the cell text and drops trailing '-' and '.', while the
                        // expected value is compared as it stands with ordinal, case-sensitive
                        // Equals.
                        string str = getter.GetValue(pair.Path);
                        // Так как условия в блоке привязи объеднияются операцией AND, то ок остается таким только если все условия выполнены
                        sheetOK &= value.Equals(str);
                    }
                    if (sheetOK)
                    {
                        // The cursor moves just past the returned sheet so the next call continues
                        // after it.
                        _currentPageIndex = pageIndex + 1;
                        return sheet;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Returns a manager over one group of sheets, or null when no further sheet matches.
        /// Example: six sheets, anchors matching positions 1 and 4, cursor at 0. The first
        /// GetNextSheet returns 1, so startIndex is 1. The second returns 4, so endIndex is 4. The
        /// child covers 1 to 3, and this cursor is left at 2, so the next call yields the group 4
        /// to 5.
        /// </summary>
        public ExcelPagesManager GetManagerForGroupIteration(XmlNode anchorFields, XmlRepresentation representation, DataPath currentLocation, TransformationContext context)
        {
            bool searchNextSheetInWholeDoc = false;
            // Unlike the PreOperated flag, this attribute must be exactly "true"; when set, the
            // child's bound is the end of the workbook instead of the next group's start.
            if (anchorFields.Attributes.Count > 0 && anchorFields.Attributes["SearchNextSheetInWholeDoc"]!=null && anchorFields.Attributes["SearchNextSheetInWholeDoc"].Value =="true")
            {
                searchNextSheetInWholeDoc = true;
            }
            int currentIndesSaver = _currentPageIndex;
            if (GetNextSheet(anchorFields, representation, currentLocation, context) != null)
            {
                int startIndex = _currentPageIndex-1;
                currentIndesSaver = _currentPageIndex;
                // This second GetNextSheet moves the cursor past the next group's start, so the
                // assignment below puts it back.
                int endIndex = GetNextSheet(anchorFields, representation, currentLocation, context) == null ? _pageQuantity : _currentPageIndex - 1;
                _currentPageIndex = currentIndesSaver;
                return new ExcelPagesManager(_preOperatedValues, startIndex, searchNextSheetInWholeDoc?_pageQuantity: endIndex, _excelReader);
            }
            else
            {
                // GetNextSheet leaves the cursor alone when it finds nothing, so this keeps the
                // value from before the call.
                _currentPageIndex = currentIndesSaver;
                return null;
            }
        }

        /// <summary>
        /// Rewinds to the start: 0 for the manager built from the descriptor, the group's first
        /// sheet for a child.
        /// </summary>
        public void ResetSheetIndex()
        {
            this._currentPageIndex = _firstPageIndex;
        }

        private bool PageMatchesPreOperatedPair(int pageIndex, AnchorPair pair)
        {
            // The expected text gets the same trim and trailing '-'/'.' removal that GetValue
            // applies to cell text, so a descriptor value "12-" matches a cell reading "12".
            return _preOperatedValues[pair.Path][pageIndex].Equals(pair.Value.Trim().TrimEnd("-.".ToCharArray()));
        }

        private List<AnchorPair> GetAnchorPairs(XmlNode anchorFields, bool isPreOperated)
        {
            var pairs = new List<AnchorPair>();
            // Only direct AnchorField children are taken; each needs an AnchorPath attribute and a
            // Value child.
            foreach (XmlNode node in anchorFields.SelectNodes("./AnchorField"))
            {
                if (IsPreOperated(node) == isPreOperated)
                {
                    pairs.Add(new AnchorPair(node.Attributes["AnchorPath"].Value, node.SelectSingleNode("./Value").InnerText));
                }
            }
            return pairs;
        }

        /// <summary>
        /// This is the same case-insensitive test the constructor uses to choose which paths to
        /// cache.
        /// </summary>
        private static bool IsPreOperated(XmlNode anchorNode)
        {
            if (anchorNode.Attributes["PreOperated"] != null && anchorNode.Attributes["PreOperated"].Value.Equals("true", StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }
            return false;
        }
    }
}
