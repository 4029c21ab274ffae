/*
 * Single read-only BoundTo string; the generic IDynamicTable inherits it.
 */
namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.TemplateAbstraction
{
  #region Using Directives


  #endregion

  public interface IPrintableBindingInfo
  {
    string BoundTo { get; }
  }
}
