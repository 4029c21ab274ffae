/*
 * Bundles one template control with the context captured when it was recorded: its host page,
 * parent data path, parent elements, dynamic data, extractor and iteration state.
 */
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.TemplateAbstraction;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage2
{
    using System.Collections.Generic;

    using RalleTro.WELTERIX.DocEngine.Transformation.PDF.PrintableModel;
    using RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage2.DynamicLocation;
    using TableDimensions;

    internal class AsidedTemplateControlDescriptor<T> where T : IDocEnginePrintableControl
    {
        internal T Control { get; set; }

        internal DataPath ParentDataPath { get; set; }

        internal int HostPageNumber { get; set; }

        /// <summary>
        /// Holds null when AddTemplateControl was called without parent elements. The modification,
        /// location data and iteration state behave the same way.
        /// </summary>
        internal IList<IPrintableElement> ParentElements { get; set; }

        internal TextBoxDynamicModification DynamicModification { get; set; }

        internal IElementDynamicLocationData DynamicLocationData { get; set; }

        internal DataExtractor DataExtractor { get; set; }

        internal GlobalIterationState GlobalIterationState { get; set; }
    }
}
