/*
 * Font size adjustment modes for tables; None is the zero default.
 */
namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.TemplateAbstraction
{
  public enum FontSizeChangeMode
  {
    None,
    InAllCells,
    PerContainer,
    DynamicFitWithTheSameTableSizes,
  }
}
