/*
 * Creates printable elements for rectangles; the control-based method returns a list, so one
 * rectangle can yield several elements, while CreateBorder and CreateFilledRectangle each build
 * one element from a WPF point and size.
 */
using System.Collections.Generic;
using System.Windows;
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.PrintableModel;
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage2.DynamicLocation;
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.WpfControls;
using Rectangle = RalleTro.WELTERIX.DocEngine.Transformation.PDF.WpfControls.Rectangle;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage2.PDFControls
{
    public interface IPdfRectangleCreator
    {
        IList<IPrintableElement> CreatePrintableElement(Rectangle element, IElementDynamicLocationData dynamicLocationData);   
        /// <summary>
        /// Unlike CreateFilledRectangle, this also takes an integer border type and a border width.
        /// </summary>
        IPrintableElement CreateBorder(Point location, Size size, int borderType, float borderWidth);
        IPrintableElement CreateFilledRectangle(Point location, Size size);
    }
}
