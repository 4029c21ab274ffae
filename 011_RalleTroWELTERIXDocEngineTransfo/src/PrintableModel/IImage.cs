/*
 * Internal printable element wrapping a System.Drawing image inside a rectangle.
 */
using System.Drawing;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.PrintableModel
{
    internal interface IImage : IRectangle, IPrintableElement
    {
        System.Drawing.Image Image { get; }
    }
}
