using System.Collections.Generic;
using RalleTro.WELTERIX.DocEngine.Transformation.FnsTxt.MetaInfo.ObjectModel.Export;
using RalleTro.WELTERIX.DocEngine.ExLang;

namespace RalleTro.WELTERIX.DocEngine.Transformation.FnsTxt
{
    internal class FnsTxtExporterContext : TransformationContext
    {   
        /// <summary>
        /// Nodes queued in the first pass, in document order, for evaluation after counters are
        /// final.
        /// </summary>
        public IList<DelayedTargetNodeInfo> DelayedTargetNodeInfos { get; private set; }

        public OutputCasing OutputCasing { get; set; }


        public FnsTxtExporterContext(IExpressionFactory expressionFactory) :
            base(expressionFactory)
        {
            DelayedTargetNodeInfos = new List<DelayedTargetNodeInfo>();
            // None leaves values unchanged unless the template sets a casing.
            OutputCasing = OutputCasing.None;
        }
    }
}
