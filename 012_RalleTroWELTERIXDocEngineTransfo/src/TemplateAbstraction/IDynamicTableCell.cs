namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.TemplateAbstraction
{
  /// <summary>
  /// A cell of a dynamic table's repeated row; the counterpart of IStaticTableCell.
  /// </summary>
  public interface IDynamicTableCell
  {
  }
}
