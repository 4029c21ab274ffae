/*
 * Holds the result of splitting a dynamic table into iterations and answers per-iteration
 * questions during export. It wraps the dictionary built by the analyser, keyed by iteration
 * index, and at construction derives the iteration count and the dynamic row counts of the first
 * and last iterations. Per-iteration getters return -1, or false for the Export flags, when the
 * index has no entry, so callers can tell a missing iteration from an empty one.
 * CurrentIterationStartRowIndex is the only settable state, and this class only stores it.
 */
using System;
using System.Collections.Generic;
using System.Windows;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage2.DynamicTable
{
    internal class DynamicTableExportInfo
    {
        /// <summary>
        /// True when the first page was skipped and the table starts on additional-page geometry.
        /// </summary>
        private bool _useSecondPageAsFirst;

        /// <summary>
        /// Equal to the number of dictionary entries, captured once at construction.
        /// </summary>
        private int _iterationCount; 
        private int _firstIterationRowsCount;
        private int _additionalIterationRowsCount;
        private int _lastIterationRowsCount; 
        private int _totalRowsCount;

        /// <summary>
        /// Set by callers while they walk the iterations; nothing in this class changes it.
        /// </summary>
        private int _currentIterationStartRowIndex;

        /// <summary>
        /// After construction this is the caller's dictionary itself, since the constructors assign
        /// it and do not copy it.
        /// </summary>
        private Dictionary<int, IterationRowsInfo> _iterationsInfo = new Dictionary<int,IterationRowsInfo>();
        
        internal DynamicTableExportInfo(int totalRowsCount, Dictionary<int,IterationRowsInfo> rowsCountOnIteration, bool useSecondPageAsFirst)
        {
            _iterationCount = rowsCountOnIteration.Count;

            // A dictionary without key 0, such as an empty one, gives 0 rows for the first
            // iteration.
            if (rowsCountOnIteration.ContainsKey(0))
            {
                _firstIterationRowsCount = rowsCountOnIteration[0].DynamicRowsCount;
            }
            else
            {
                _firstIterationRowsCount = 0;
            }

            // No constructor sets a real value, so this always reads -1.
            _additionalIterationRowsCount = -1;

            // Count-1 is the last iteration only when the keys run from 0 to Count-1 without gaps,
            // which is how the analyser adds them.
            if (rowsCountOnIteration.ContainsKey(rowsCountOnIteration.Count-1))
            {
                _lastIterationRowsCount = rowsCountOnIteration[rowsCountOnIteration.Count - 1].DynamicRowsCount;
            }
            else
            {
                _lastIterationRowsCount = 0;
            }

            _totalRowsCount = totalRowsCount;
            _iterationsInfo = rowsCountOnIteration;

            _useSecondPageAsFirst = useSecondPageAsFirst;
        }

        /// <summary>
        /// Behaves like the other constructor but leaves UseSecondPageAsFirst false.
        /// </summary>
        internal DynamicTableExportInfo(int totalRowsCount, Dictionary<int, IterationRowsInfo> rowsCountOnIteration)
        {
            _iterationCount = rowsCountOnIteration.Count;

            if (rowsCountOnIteration.ContainsKey(0))
            {
                _firstIterationRowsCount = rowsCountOnIteration[0].DynamicRowsCount;
            }
            else
            {
                _firstIterationRowsCount = 0;
            }

            _additionalIterationRowsCount = -1;

            if (rowsCountOnIteration.ContainsKey(rowsCountOnIteration.Count - 1))
            {
                _lastIterationRowsCount = rowsCountOnIteration[rowsCountOnIteration.Count - 1].DynamicRowsCount;
            }
            else
            {
                _lastIterationRowsCount = 0;
            }

            _totalRowsCount = totalRowsCount;
            _iterationsInfo = rowsCountOnIteration;
        }

        // статичная таблица не экспортируется на 1 странице - использутеся вторая данные таблицы 
        // (механизм отличен от полного перемещения)
        internal bool UseSecondPageAsFirst
        {
            get { return _useSecondPageAsFirst;  }
        }

        internal int IterationCount
        {
            get { return _iterationCount; }
        }

        /// <summary>
        /// Reads the live dictionary rather than the cached first-iteration count, so any later
        /// change to entry 0 is reflected; an empty dictionary gives 0.
        /// </summary>
        internal int FirstIterationDynamicRowsCount
        {
            get 
            {
                if (_iterationsInfo == null)
                {
                    return 0;
                }

                if (_iterationsInfo.Count <= 0)
                {
                    return 0;
                }

                return _iterationsInfo[0].DynamicRowsCount; 
            }
        }
        
        internal int AdditionalIterationRowsCount
        {
            get { return _additionalIterationRowsCount; }
        }

        internal int LastIterationRowsCount
        {
            get { return _lastIterationRowsCount; }
        }

        internal int TotalRowsCount
        {
            get { return _totalRowsCount; }
        }
        internal int CurrentIterationStartRowIndex
        {
            get { return _currentIterationStartRowIndex; }
            set { _currentIterationStartRowIndex = value;  }
        }

        /// <summary>
        /// Returns -1 when no iteration has this index, and the row count, which may be 0,
        /// otherwise.
        /// </summary>
        internal int GetHeaderRowCountOnIteration(int iterationIndex)
        {
            if (_iterationsInfo.ContainsKey(iterationIndex))
            {
                return _iterationsInfo[iterationIndex].HeaderRowsCount;
            }

            return -1;  // ошибка (нет данных по итерации)
        }

        internal int GetHeaderIterationStartRowIndex(int iterationIndex)
        {
            if (_iterationsInfo.ContainsKey(iterationIndex))
            {
                return _iterationsInfo[iterationIndex].HeaderIterationRowIndex;
            }

            return -1;  // ошибка (нет данных по итерации)
        }

        /// <summary>
        /// Unlike the count getters, a missing iteration gives false here rather than -1.
        /// </summary>
        internal bool ExportHeaderRows(int iterationIndex)
        {
            return _iterationsInfo.ContainsKey(iterationIndex) ? _iterationsInfo[iterationIndex].ExportHeader : false;
        }

        internal int GetFooterRowCountOnIteration(int iterationIndex)
        {
            if (_iterationsInfo.ContainsKey(iterationIndex))
            {
                return _iterationsInfo[iterationIndex].FooterRowsCount;
            }

            return -1;  // ошибка (нет данных по итерации)
        }

        internal int GetFooterIterationStartRowIndex(int iterationIndex)
        {
            if (_iterationsInfo.ContainsKey(iterationIndex))
            {
                return _iterationsInfo[iterationIndex].FooterIterationRowIndex;
            }

            return -1;  // ошибка (нет данных по итерации)
        }

        internal bool ExportFooterRows(int iterationIndex)
        {
            return _iterationsInfo.ContainsKey(iterationIndex) ? _iterationsInfo[iterationIndex].ExportFooter : false;
        }

        /// <summary>
        /// Returns -1 for an unknown iteration; a footer-only or header-only iteration returns 0.
        /// </summary>
        internal int GetDynamicRowCountOnIteration(int iterationIndex)
        {
            if (_iterationsInfo.ContainsKey(iterationIndex))
            {
                return _iterationsInfo[iterationIndex].DynamicRowsCount;
            }

            return -1;  // ошибка (нет данных по итерации)
        }

        internal bool ExportDynamicRows(int iterationIndex)
        {
            return _iterationsInfo.ContainsKey(iterationIndex) ? _iterationsInfo[iterationIndex].ExportDynamicRows : false;
        }
    }
}
