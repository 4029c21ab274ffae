/*
 * EAN barcode element with a font, bar and text colors, a rotation, and whether it is sized
 * absolutely.
 */
using System.Drawing;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.PrintableModel
{
    public interface IEanBarCode : IBarCode, IPrintableElement
    {
        Font Font { get; }
        Color BarColor { get; }
        Color TextColor { get; }
        float RotationDegree { get; }
        bool AbsoluteSized { get; }
    }
}
