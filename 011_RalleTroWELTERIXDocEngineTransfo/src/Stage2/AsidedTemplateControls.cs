/*
 * Collects template controls of one control type as descriptors, in the order they were added.
 */
namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage2
{
    using System.Collections.Generic;

    using RalleTro.WELTERIX.DocEngine.ExLang;
    using RalleTro.WELTERIX.DocEngine.Model;
    using RalleTro.WELTERIX.DocEngine.Transformation.PDF.PrintableModel;
    using RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage2.DynamicLocation;
    using RalleTro.WELTERIX.DocEngine.Transformation.PDF.TemplateAbstraction;
    using RalleTro.WELTERIX.DocEngine.Transformation.PDF.TemplateModel;
    using RalleTro.WELTERIX.DocEngine.Transformation.PDF.WpfControls;

    using TableDimensions;

    internal class AsidedTemplateControls<T> where T : IDocEnginePrintableControl
    {
        /// <summary>
        /// Returns the backing list itself, not a copy, so callers can read, reorder or clear the
        /// collected descriptors directly.
        /// </summary>
        internal List<AsidedTemplateControlDescriptor<T>> ControlsList
        {
            get { return this._asidedControls; }
        }

        /// <summary>
        /// readonly fixes only the list instance, not its contents. The list starts empty for each
        /// new object.
        /// </summary>
        private readonly List<AsidedTemplateControlDescriptor<T>> _asidedControls = new List<AsidedTemplateControlDescriptor<T>>();

        /// <summary>
        /// Appends one descriptor per call and never checks for duplicates, so adding the same
        /// control twice gives two entries. The page number, data path and extractor are required.
        /// The four trailing optional arguments default to null and are stored as null in the
        /// descriptor.
        /// </summary>
        internal void AddTemplateControl(
            T wpfControl,
            int pageNumber,
            DataPath parentDataPath,
            DataExtractor dataExtractor,
            IList<IPrintableElement> parentElements = null,
            TextBoxDynamicModification dynamicModification = null,
            IElementDynamicLocationData dynamicLocationData = null,
            GlobalIterationState globalIterationState = null)
        {
            this._asidedControls.Add(
                new AsidedTemplateControlDescriptor<T>
                    {
                        HostPageNumber = pageNumber,
                        Control = wpfControl,
                        ParentDataPath = parentDataPath,
                        ParentElements = parentElements,
                        DynamicModification = dynamicModification,
                        DynamicLocationData = dynamicLocationData,
                        DataExtractor = dataExtractor,
                        GlobalIterationState = globalIterationState
                    });
        }
    }
}
