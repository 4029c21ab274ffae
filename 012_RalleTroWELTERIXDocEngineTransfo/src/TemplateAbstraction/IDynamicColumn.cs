/*
 * Width of a dynamic column plus a flag for whether it may flex.
 */
namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.TemplateAbstraction
{
  public interface IDynamicColumn
  {
    double PrintableWidth { get; }
    bool FlexibleWidth { get; }
  }
}
