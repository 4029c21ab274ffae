/*
 * A straight line to print, given by its endpoints, an integer border code, a color and a width.
 */
using System.Drawing;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.PrintableModel
{
    public interface ILine : IPrintableElement
    {
        PointF Start { get; }

        PointF End { get; }

        int Border { get; }

        Color LineColor { get; }

        float LineWidth { get; }
    }
}
