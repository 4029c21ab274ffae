/*
 * Printable size and location as WPF Size and Point; IFlexibleLocationInfo extends this contract.
 */
namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.TemplateAbstraction
{
  #region Using Directives

  using System.Windows; 

  #endregion

  public interface IPrintableGeometryInfo
  {
    Size PrintableSize { get; }
    Point PrintableLocation { get; }
  }
}
