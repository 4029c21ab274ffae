/*
 * A printable box with an integer border code, three colors, a border width, a fill flag and a
 * rotation in degrees.
 */
using System.Drawing;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.PrintableModel
{
    public interface IRectangle : IPrintableElement
    {
        int Border { get; }

        Color SurroundColor { get; }

        Color BorderColor { get; }

        float BorderWidth { get; }

        Color FillColor { get; }

        bool Filled { get; }

        float RotationDegree { get; }
    }
}
