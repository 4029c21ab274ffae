/*
 * Places a static cell by row and column, with its row and column spans and its own border width.
 */
namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.TemplateAbstraction
{
  #region Using Directives


  #endregion

  public interface IStaticTableCell
  {
    int RowSpan { get; }
    int ColSpan { get; }
    int Column { get; }
    int Row { get; }

    double PrintableBorderWidth { get; }
  }
}
