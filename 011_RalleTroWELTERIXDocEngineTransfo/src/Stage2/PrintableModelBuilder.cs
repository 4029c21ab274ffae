/*
 * Builds the stage 2 printable document from stage 1 results, using a layout policy of type
 * TLayoutPolicy created once in the constructor through its parameterless constructor and reused
 * for every build. Each BuildPrintableModel call creates a fresh PrintableModelBuilderWorker with
 * the stored expression factory, so no worker state carries over between builds, and wraps the
 * worker's document in a Stage2Result; the error registry is handed to the worker unchanged.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using RalleTro.WELTERIX.DocEngine.ExLang;
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.PrintableModel;
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage1;
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage2.DynamicLocation;
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage2.PDFControls;
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage2.TableDimensions;
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.WpfControls;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage2
{
	internal class PrintableModelBuilder <TLayoutPolicy> where TLayoutPolicy: ILayoutPolicy, new ()
	{
		readonly TLayoutPolicy _layoutPolicy;
    private readonly IExpressionFactory _expressionFactory;
    
    public PrintableModelBuilder (IExpressionFactory expressionFactory)
		{
			_layoutPolicy = new TLayoutPolicy ();
      _expressionFactory = expressionFactory;
		}

		public Stage2Result BuildPrintableModel( IList<Stage1Result> stage1Result, ErrorRegistry errorRegistry)
		{
		  var worker = new PrintableModelBuilderWorker(_expressionFactory);
      return new Stage2Result(worker.BuildPrintableDocument(stage1Result, errorRegistry, _layoutPolicy));
		}
	}
}
