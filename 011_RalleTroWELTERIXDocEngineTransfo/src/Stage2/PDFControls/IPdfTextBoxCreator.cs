/*
 * Creates printable text boxes from a WPF control and its string data; the first overload applies
 * a TextBoxDynamicModification and dynamic location data, and it returns a list, so one control
 * can yield several elements.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.PrintableModel;
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage2.DynamicLocation;
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage2.TableDimensions;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage2.PDFControls
{
    internal interface IPdfTextBoxCreator
    {
        IList<IPrintableElement> CreatePrintableElement(Control xamlControl, string data, TextBoxDynamicModification textBoxDynamicModification, IElementDynamicLocationData dynamicLocationData);
        /// <summary>
        /// Builds one box from text, a point and a size alone, with no control.
        /// </summary>
        ITextBox CreateSimpleTextBox(string data, Point location, Size size);
        /// <summary>
        /// Places the box at an explicit point and size and uses the given font in place of the one
        /// the control would give.
        /// </summary>
        IList<IPrintableElement> CreatePrintableElement(Control xamlControl, string data, Point location, Size size, Font overridedFont);
    }
}
