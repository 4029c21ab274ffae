/*
 * Records, for one iteration of a dynamic table, the row count, the total height and the iteration
 * row index of each of its three parts: dynamic, header and footer. Counts and indexes start at -1
 * to mean unset. Each Export property is true only for a count above 0, so both -1 and 0 mean the
 * part is not exported. Heights start at 0.
 */
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage2.DynamicTable;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage2.DynamicTable
{
    class IterationRowsInfo
    {
        private int _dynamicRowsCount = -1;
        private double _dynamicRowsHeight;
        private int _dynamicIterationRowIndex = -1;
        private int _headerRowsCount = -1;
        private double _headerRowsHeight;
        private int _headerIterationRowIndex = -1;
        private int _footerRowsCount = -1;
        private double _footerRowsHeight;
        private int _footerIterationRowIndex = -1;

        private int _iterationIndex;

        /// <summary>
        /// Fills only the dynamic part. Its row index stays -1, and the header and footer counts
        /// stay -1, so neither is exported.
        /// </summary>
        internal IterationRowsInfo(int dynamicRowsCount, double dynamicRowsHeight)
        {
            _dynamicRowsCount = dynamicRowsCount;
            _dynamicRowsHeight = dynamicRowsHeight;
        }

        /// <summary>
        /// Fills the count, height and index of the one part named by rowType. The other two stay
        /// unset, at -1, and are not exported.
        /// </summary>
        internal IterationRowsInfo(int rowsCount, double rowsHeight, int iterationRowIndex, RowType rowType)
        {
            switch (rowType)
            {
                case RowType.Dynamic:
                    _dynamicRowsCount = rowsCount;
                    _dynamicRowsHeight = rowsHeight;
                    _dynamicIterationRowIndex = iterationRowIndex;
                    break;
                case RowType.Header:
                    _headerRowsCount = rowsCount;
                    _headerRowsHeight = rowsHeight;
                    _headerIterationRowIndex = iterationRowIndex;
                    break;
                case RowType.Footer:
                    _footerRowsCount = rowsCount;
                    _footerRowsHeight = rowsHeight;
                    _footerIterationRowIndex = iterationRowIndex;
                    break;
            }
        }

        /// <summary>
        /// Starts at 0, not at -1 like the counts and indexes.
        /// </summary>
        internal int IterationIndex
        {
            get { return _iterationIndex; }
            set { _iterationIndex = value; }
        }

        #region Dynamic Rows Members

        internal int DynamicRowsCount
        {
            get { return _dynamicRowsCount; }
            set { _dynamicRowsCount = value; }
        }

        internal double DynamicRowsHeight
        {
            get { return _dynamicRowsHeight; }
            set { _dynamicRowsHeight = value; }
        }

        /// <summary>
        /// Read-only; only the four-argument constructor with RowType.Dynamic sets it. The footer
        /// index, by contrast, also has a setter.
        /// </summary>
        internal int DynamicIterationRowIndex
        {
            get { return _dynamicIterationRowIndex; }
        }

        /// <summary>
        /// With a count of 3 this is true. With 0, or with the unset -1, it is false.
        /// </summary>
        internal bool ExportDynamicRows
        {
            get { return _dynamicRowsCount > 0; }
        }

        #endregion

        #region Header Rows Members

        internal int HeaderRowsCount
        {
            get { return _headerRowsCount; }
            set { _headerRowsCount = value; }
        }

        internal double HeaderRowsHeight
        {
            get { return _headerRowsHeight; }
            set { _headerRowsHeight = value; }
        }

        internal int HeaderIterationRowIndex
        {
            get { return _headerIterationRowIndex; }
        }

        /// <summary>
        /// True only for a header count above 0, so a header count left at -1 is not exported.
        /// </summary>
        internal bool ExportHeader
        {
            get { return _headerRowsCount > 0; }
        }

        #endregion

        #region Footer Rows Members

        internal int FooterRowsCount
        {
            get { return _footerRowsCount; }
            set { _footerRowsCount = value; }
        }

        internal double FooterRowsHeight
        {
            get { return _footerRowsHeight; }
            set { _footerRowsHeight = value; }
        }


        internal int FooterIterationRowIndex
        {
            get { return _footerIterationRowIndex; }
            set { _footerIterationRowIndex = value; }
        }

        /// <summary>
        /// Same rule as the other parts: footer rows are exported only for a count above 0.
        /// </summary>
        internal bool ExportFooter
        {
            get { return _footerRowsCount > 0; }
        }
        
        #endregion
    }
}
