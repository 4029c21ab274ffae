/*
 * Turns a WPF control and its string data into printable elements; the general method returns a
 * list, so one control can yield several, while CreateFixedTextBoxLine makes a single fixed text
 * box at a WPF point.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.PrintableModel;
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage2.DynamicLocation;
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage2.TableDimensions;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage2.PDFControls
{
    internal interface IPdfFixedTextCreator
    {
        IList<IPrintableElement> CreatePrintableElement(Control xamlControl, string data, IElementDynamicLocationData dynamicLocationData);
        IFixedTextBox CreateFixedTextBoxLine(Control xamlControl, string data, Point location);
    }
}
