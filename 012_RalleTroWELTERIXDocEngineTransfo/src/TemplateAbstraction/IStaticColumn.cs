/*
 * Column width plus a flexibility flag, shaped like IDynamicColumn but unrelated to it.
 */
namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.TemplateAbstraction
{
  public interface IStaticColumn
  {
    double PrintableWidth { get; }
    bool FlexibleWidth { get; }
  }
}
