using System.Windows;
using System.Windows.Controls;
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.WpfControls;
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage2.PDFControls;
using RalleTro.WELTERIX.DocEngine;
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage2;
using StaticRow = RalleTro.WELTERIX.DocEngine.Transformation.PDF.WpfControls.StaticRow;



namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage2.TableDimensions
{
}
