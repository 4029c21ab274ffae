/*
 * Groups the values used when processing one WPF control: the parent's printable elements, the
 * control itself, its data path and the parent's location as a Point. Each value is read and
 * replaced through its own property.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using RalleTro.WELTERIX.DocEngine;
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.PrintableModel;
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.WpfControls;
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage2.PDFControls;
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage2.TableDimensions;
using RalleTro.WELTERIX.DocEngine.ExLang;


namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage2
{
	internal class WpfControlsProcessParameters
	{
		IList<PrintableElement> _parentPrintableElements;
		DependencyObject _wpfControl;
		DataPath _dataPath;
		/// <summary>
		/// Holds a full Point, with both X and Y.
		/// </summary>
		Point _parentXLocation;

		WpfControlsProcessParameters(IList<PrintableElement> parentPrintableElements, DependencyObject wpfControl, DataPath dataPath, Point parentXLocation)
		{
		}

		/// <summary>
		/// The list is shared by reference, so changes made through this property affect the
		/// caller's list.
		/// </summary>
		internal IList<PrintableElement> ParentPrintableElements
		{
			get
			{
				return _parentPrintableElements;
			}
			set 
			{
				_parentPrintableElements = value;
			} 
		}

		internal DependencyObject WpfControl
		{
			get
			{
				return _wpfControl;
			}
			set
			{
				_wpfControl = value;
			}
		}

		internal DataPath DataPath
		{
			get
			{
				return _dataPath;
			}
			set
			{
				_dataPath = value;
			}
		}

		internal Point ParentXLocation
		{
			get
			{
				return _parentXLocation;
			}
			set
			{
				_parentXLocation = value;
			}
		}
	}
}
