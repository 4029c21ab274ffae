/*
 * Plain data holder bundling a printable WPF control with its parent data path, host page number,
 * the parent's element list, a text box modification, dynamic location data and a data extractor.
 * It has no behaviour of its own; every field starts at null or zero until whoever builds it
 * assigns a value.
 */
using System.Collections.Generic;
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.PrintableModel;
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage1;
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage2.DynamicLocation;
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage2.TableDimensions;
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.WpfControls;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage2
{
	internal class AsidedWpfControlDescriptor
	{
		private DocEnginePrintableWpfControl _wpfControl;

		internal DocEnginePrintableWpfControl WpfControl
		{
			get { return _wpfControl; }
			set { _wpfControl = value; }
		}

		private DataPath _parentDataPath;

		internal DataPath ParentDataPath
		{
			get { return _parentDataPath; }
			set { _parentDataPath = value; }
		}

		private int _hostPageNumber;

		internal int HostPageNumber
		{
			get { return _hostPageNumber; }
			set { _hostPageNumber = value; }
		}

		internal IList<IPrintableElement> ParentElements { get; set; }

		internal TextBoxDynamicModification DynamicModification { get; set; }

		internal IElementDynamicLocationData DynamicLocationData { get; set; }

		internal DataExtractor DataExtractor { get; set; }
	}
}
