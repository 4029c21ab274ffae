using System.Collections.Generic;
using RalleTro.WELTERIX.DocEngine.ExLang;
using RalleTro.WELTERIX.DocEngine.Transformation.FnsTxt.MetaInfo.ObjectModel.Export;

namespace RalleTro.WELTERIX.DocEngine.Transformation.FnsTxt
{
	/// <summary>
	/// A transformation context that also collects target nodes whose processing is deferred, along
	/// with the output letter case.
	/// </summary>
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
