using System.Windows;
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage2.DynamicTable;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage2
{
    /// <summary>
    /// Состояние итераций для отдельного iteration-поля
    /// </summary>
    internal class ElementIterationState
    {
        /// <summary>
        /// Текущая итерация вывода для поля.
        /// </summary>
        public int IterationIndex;

        /// <summary>
        /// Rows loaded in one iteration; each increment moves the start row forward by this amount.
        /// Negative values are treated as zero.
        /// </summary>
        public int RealPreIterationLoadedRowsCount;

        /// <summary>
        /// Количество итераций для поля.
        /// </summary>
        public int IterationCount = 1;

        public int IterationMultiplicityLevel = 1;

        private bool _unloadIsComplete;

        public string ElementGuide;

        public string ElementPath;

        public DynamicTableExportInfo ElementData;

        /// <summary>
        /// Увеличить текущее значение итерации для поля.
        /// </summary>
        public void IncreaseElementIterationIndex()
        {
            // The index is capped at IterationCount, so ReminedIterationCount never drops below
            // zero through this method.
            if (IterationIndex < IterationCount)
            {
                 IterationIndex++;
                if (ElementData != null)
                {
                    // Example: with 5 rows per iteration, the start row moves 0, then 5, then 10
                    // over successive increments.
                    ElementData.CurrentIterationStartRowIndex += RealPreIterationLoadedRowsCount > 0
                        ? RealPreIterationLoadedRowsCount
                        : 0;
                }
            }
        }

        /// <summary>
        /// Отображенны все поля итераций для поля.
        /// </summary>
        public bool UnloadIsComplete
        {
            get { return _unloadIsComplete; }
            set { _unloadIsComplete = value; }
        }

        /// <summary>
        /// Количество оставшихся итераций для поля.
        /// </summary>
        public int ReminedIterationCount
        {
            get { return IterationCount - IterationIndex; }
        }

        /// <summary>
        /// Есть ли еще итерации вывода для поля.
        /// </summary>
        public bool DoNextIteration
        {
            get
            {
                // Same condition as ReminedIterationCount >= 1.
                return (IterationCount - IterationIndex) >= 1;
            }
        }



        public UIElement WpfMultipleControl
        {
            get;
            set;
        }

        /// <summary>
        /// True once the index reaches IterationCount - 1. For example, with a count of 3, an index
        /// of 2 or 3 counts as the last iteration.
        /// </summary>
        public bool IsLastIteration()
        {
            return IterationIndex - (IterationCount - 1) >= 0;
        }

        /// <summary>
        /// Получить координаты конца последней iteration-строки
        /// </summary>
        public Point LastIterationRowsEndPoint
        {
            get;
            set;
        }
    }
}
