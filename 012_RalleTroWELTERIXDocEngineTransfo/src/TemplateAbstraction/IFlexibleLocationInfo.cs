/*
 * Extends printable size and location with a displacement Size, a Predecessor string and a flag
 * turning flexible location on.
 */
namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.TemplateAbstraction
{
  #region Using Directives

  using System.Windows; 

  #endregion

  public interface IFlexibleLocationInfo : IPrintableGeometryInfo
  {
    Size PrintableDisplacementDR { get; }
    string Predecessor { get; }
    bool FlexibleLocation { get; }
  }
}
