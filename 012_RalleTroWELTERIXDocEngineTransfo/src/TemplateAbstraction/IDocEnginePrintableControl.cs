/*
 * Exposes one read-only ExportToPrintableModel flag, with no setter in the contract.
 */
namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.TemplateAbstraction
{
  #region Using Directives


  #endregion

  public interface IDocEnginePrintableControl
  {
    bool ExportToPrintableModel
    {
      get;
    }
  }
}
