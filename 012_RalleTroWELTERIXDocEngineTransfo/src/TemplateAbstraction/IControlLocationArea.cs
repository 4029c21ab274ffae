/*
 * Exposes a control's area bounds as minimum X, minimum Y and maximum Y, with no maximum X.
 */
namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.TemplateAbstraction
{
  #region Using Directives


  #endregion
  public interface IControlLocationArea
  {
    double MinXCoord { get; }
    double MinYCoord { get; }
    double MaxYCoord { get; }
  }
}
