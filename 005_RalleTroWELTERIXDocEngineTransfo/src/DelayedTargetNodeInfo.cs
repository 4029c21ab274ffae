/*
 * Pairs a target node with the source path it is resolved against, as a plain mutable record.
 */
using RalleTro.WELTERIX.DocEngine.Transformation.FnsTxt.MetaInfo.ObjectModel.Export;

namespace RalleTro.WELTERIX.DocEngine.Transformation.FnsTxt
{
	internal class DelayedTargetNodeInfo
	{
		public TargetNode TargetNode { get; set; }
		public DataPath BaseSourcePath { get; set; }
	}
}
