using System.Collections;
using System.Collections.Generic;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.WpfControls
{

    /// <summary>
    /// Интерфейс набора статических ячеек
    /// </summary>
    public interface IStaticCellCollection : IEnumerable<StaticTableCell>
    {
        /// <summary>
        /// Возвращает ячейку по заданному индексу
        /// </summary>
        /// <param name="row">строка</param>
        /// <param name="column">колонка</param>
        /// <returns>статическая ячейка</returns>
        StaticTableCell GetStaticCell(int row, int column);
    }
}
