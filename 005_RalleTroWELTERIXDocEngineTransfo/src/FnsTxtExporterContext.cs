/*
 * Extends the transformation context with a list of delayed target-node records and an output
 * casing setting; the list is created once and has no setter, so callers add to it in place.
 */
using System.Collections.Generic;
using RalleTro.WELTERIX.DocEngine.ExLang;
using RalleTro.WELTERIX.DocEngine.Transformation.FnsTxt.MetaInfo.ObjectModel.Export;

namespace RalleTro.WELTERIX.DocEngine.Transformation.FnsTxt
{
	internal class FnsTxtExporterContext
		: TransformationContext
	{
		public FnsTxtExporterContext(IExpressionFactory expressionFactory)
			: base(expressionFactory)
		{
		}

		private readonly IList<DelayedTargetNodeInfo> _delayedTargetNodeInfos = new List<DelayedTargetNodeInfo>();
		public IList<DelayedTargetNodeInfo> DelayedTargetNodeInfos
		{
			get { return _delayedTargetNodeInfos; }
		}

		private OutputCasing _outputCasing;
		public OutputCasing OutputCasing
		{
			get { return _outputCasing; }
			set { _outputCasing = value; }
		}
	}
}
