/*
 * Layout policy that takes an element's position directly from
 * IPrintableGeometryInfo.PrintableLocation; DoLayout changes nothing, and ParentXLocation only
 * stores the value it is given.
 */
using System.Windows;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage2 {
    using System;
    using System.Windows.Controls;

    using RalleTro.WELTERIX.DocEngine.Transformation.PDF.PrintableModel;
    using RalleTro.WELTERIX.DocEngine.Transformation.PDF.WpfControls;

    public class DefaultLayoutPolicy : ILayoutPolicy {
        private Point _parentXLocation;

        public void DoLayout(DependencyObject dependencyObject, Document printableDocument) {

        }

        public Point GetLayout(DependencyObject dependencyObject) {
            // Any object that does not implement the interface, including null, makes GetLayout
            // throw instead of returning a default point.
            if (!(dependencyObject is IPrintableGeometryInfo)) {
                throw new Exception("Объект не поддерживает интерфейс IPrintableGeometryInfo");
            }
            
            var element = dependencyObject as IPrintableGeometryInfo;
            return element.PrintableLocation;
        }

        public Point ParentXLocation {
            get { return this._parentXLocation; }
            set { this._parentXLocation = value; }
        }
    }
}
