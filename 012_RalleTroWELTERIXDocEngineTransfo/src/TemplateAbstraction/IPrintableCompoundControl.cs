/*
 * Exposes only a read-only Multiple flag for compound controls.
 */
namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.TemplateAbstraction
{
  #region Using Directives


  #endregion

  public interface IPrintableCompoundControl
  {
    bool Multiple { get; }
  }
}
