/*
 * Row height and whether it may flex, mirroring IStaticColumn's width members.
 */
namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.WpfControls.TemplateAbstraction
{
  public interface IStaticRow
  {
    double PrintableHeight { get; }
    bool FlexibleHeight { get; }
  }
}
