/*
 * Two horizontal alignment values; Left is 1, so Right is 2.
 */
namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.TemplateAbstraction
{
  public enum AlignmentType
  {
    Left = 1,
    Right
  }
}
