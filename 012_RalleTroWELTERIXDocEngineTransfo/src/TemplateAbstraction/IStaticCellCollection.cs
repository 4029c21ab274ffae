/*
 * A list of static cells that can also look up a cell by row and column through GetStaticCell.
 */
namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.TemplateAbstraction
{
  #region Using Directives

  using System.Collections;
  using System.Collections.Generic; 

  #endregion

  public interface IStaticCellCollection<T> : IList<T>
    where T : IStaticTableCell
  {
    T GetStaticCell(int row, int column);
  }
}
