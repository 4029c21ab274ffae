/*
 * The page orientation choices; Default is listed first, so it is the enum's zero value.
 */
namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.PrintableModel
{
    public enum PageOrientation
    {
        Default,
        Portrait,
        Landscape
    }
}
