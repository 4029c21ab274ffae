/*
 * Supplies one read-only string; BinaryImage implements it through Image.
 */
namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.TemplateAbstraction
{
  public interface IStaticValueProvider
  {
    string Value { get; }
  }
}
