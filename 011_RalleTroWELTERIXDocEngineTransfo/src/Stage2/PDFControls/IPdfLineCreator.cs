/*
 * Creates printable lines either from the project's WPF Line control with dynamic location data,
 * or straight from a WPF point and size; both overloads return ILine.
 */
using System.Windows;
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.PrintableModel;
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage2.DynamicLocation;
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.WpfControls;
using Line = RalleTro.WELTERIX.DocEngine.Transformation.PDF.WpfControls.Line;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage2.PDFControls
{
    public interface IPdfLineCreator
    {
        ILine CreatePrintableElement(Line lineControl, IElementDynamicLocationData dynamicLocationData);
        ILine CreatePrintableElement(Point location, Size size);
    }
}
