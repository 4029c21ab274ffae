/*
 * Fixed cell geometry for a WPF control: one cell size, vertical and horizontal gaps between
 * cells, and a border width.
 */
namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.TemplateAbstraction
{
  #region Using Directives

  using System.Windows;

  #endregion

  public interface IFixedWpfControlInfo
  {
    Size PrintableCellSize { get; }

    double PrintableVerticalCellGap { get; }
    double PrintableHorizontalCellGap { get; }
    double PrintableBorderWidth { get; }   
  }
}
