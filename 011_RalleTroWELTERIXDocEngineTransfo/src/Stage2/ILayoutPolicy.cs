/*
 * Lays out a WPF dependency object into a printable document, returns the layout point for an
 * object, and holds a settable parent location.
 */
using System.Windows;
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.PrintableModel;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage2
{
    public interface ILayoutPolicy
    {
        void DoLayout(DependencyObject dependencyObject, Document printableDocument);
        Point GetLayout(DependencyObject dependencyObject);
        Point ParentXLocation { get; set; }
    }
}
