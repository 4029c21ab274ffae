/*
 * Exposes a single read-only NsiBinding string, separate from BoundTo.
 */
namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.TemplateAbstraction
{
  #region Using Directives


  #endregion

  public interface IPrintableNsiBindingInfo
  {
    string NsiBinding { get; }
  }
}
