/*
 * A printable control that only adds an untyped TableMapsContainer slot. It stores and returns
 * whatever object is assigned without inspecting it.
 */
using System.Windows;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.WpfControls
{
    public class TableBase : DocEnginePrintableWpfControl
    {
        object _tableMapsContainer;

        static TableBase()
        {
        }

        #region TableMaps
        public object TableMapsContainer
        {
            get
            {
                return _tableMapsContainer;
            }
            set
            {
                _tableMapsContainer = value;
            }
        }
        #endregion
    }
}
