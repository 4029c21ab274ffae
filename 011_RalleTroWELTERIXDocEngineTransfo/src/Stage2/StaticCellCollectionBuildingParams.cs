/*
 * Bundles the inputs and shared state used while building a static cell collection. These are the
 * parent elements, static rows and columns, row and column size maps, layout geometry, the data
 * path and the global iteration state.
 */
namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage2
{
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls;
    using RalleTro.WELTERIX.DocEngine.Transformation.PDF.PrintableModel;
    using RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage2.TableDimensions;
    using RalleTro.WELTERIX.DocEngine.Transformation.PDF.WpfControls;

    internal class StaticCellCollectionBuildingParams
    {
        /// <summary>
        /// Each instance gets its own empty row and column maps. Both row indices start at -1 until
        /// a caller assigns them.
        /// </summary>
        internal StaticCellCollectionBuildingParams()
        {
            TableRowsMap = new TableRowsMap();
            TableColumnsMap = new TableColumnsMap();
            StartRowIndex = -1;
            LastRowIndex = -1;
        }
        internal IList<IPrintableElement> ParentPrintableElements { get; set; }

        internal StaticRowCollection StaticRows { get; set; }

        internal StaticColumnCollection StaticColumns { get; set; }

        internal TableColumnsMap TableColumnsMap { get; set; }

        /// <summary>
        /// Размеры строк таблицы. По умолчанию размер - количество выводимых строк. Это обеспечивает сохранение порядка строк. 
        /// После выполнения операции вывода строк под индексом каждой строки вычисляется нужная высота строки и она сохраняеся в списке.
        /// </summary>
        internal TableRowsMap TableRowsMap { get; set; }

        internal IStaticCellCollection StaticCellCollection
        {
            get;
            set;
        }

        internal bool ShowBorder
        {
            get;
            set;
        }

        internal Point Location
        {
            get;
            set;
        }

        internal Size Size
        {
            get;
            set;
        }

        internal DataPath DataPath { get; set; }


        /// <summary>
        /// Holds a reference to the iteration state rather than a copy, so changes made to element
        /// states during building are visible to every holder of the same instance.
        /// </summary>
        internal GlobalIterationState GlobalIterationState
        {
            get;
            set;
        }

        internal int StartRowIndex { get; set; }

        internal int LastRowIndex { get; set; }
    }
}
