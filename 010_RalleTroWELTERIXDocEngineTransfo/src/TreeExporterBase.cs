/*
 * Builds a target document of type TD from an XmlRepresentation source by walking the export meta
 * info tree loaded for a template. Export resolves the output encoding from that meta info and
 * defines precalculated constants in a new TransformationContext. It then starts ProcessContent at
 * the root source path and the document's root node. ProcessContent dispatches each item to node,
 * array or switch handling, and arrays and switches call back into ProcessContent, so a source
 * path and a target node travel down together. Subclasses supply the concrete document, node
 * creation, value setting and serialization through the abstract members.
 */
using System.Text;
using System.IO;

using RalleTro.WELTERIX.DocEngine;
using RalleTro.WELTERIX.DocEngine.Transformation.FnsXml.MetaInfo;
using RalleTro.WELTERIX.DocEngine.Transformation.FnsXml.MetaInfo.ObjectModel.Export;
using RalleTro.WELTERIX.DocEngine.ExLang;

namespace RalleTro.WELTERIX.DocEngine.Transformation.FnsXml
{
    /// <summary>
    /// TD is the document being built and TN its node type; the base class only passes instances
    /// between the abstract members and never inspects them.
    /// </summary>
    public abstract class TreeExporterBase<TD, TN> : TextExporterBase
    {
        /// <summary>
        /// Filled by LoadMetaInfo from MetaInfoXml; ObjectModelRoot supplies the content tree,
        /// encoding, casing, precalculation and file name used by Export.
        /// </summary>
        protected readonly FnsXmlExportMetaInfo _metaInfo = new FnsXmlExportMetaInfo();

        /// <summary>
        /// Passed with the template handle to MetaInfoProvider when MetaInfoXml was not set
        /// beforehand.
        /// </summary>
        protected abstract string MetaInfoTypeHandle { get; }

        protected abstract TD InitDocument();
        protected abstract void PostProcessDocument(TD targetDocumentArgument, System.Text.Encoding targetEncoding);
        protected abstract void ExportDocument(TD targetDocumentArgument, Stream targetStream, System.Text.Encoding targetEncoding);
        protected abstract TN GetRootNode(TD targetDocumentArgument);

        protected abstract TN CreateNode(TD xmlDocumentArgument, TN parent, string name);
        protected abstract TN CreateArrayRootNode(TD xmlDocumentArgument, TN parent, string name);

        /// <summary>
        /// Receives the value after the empty check and casing rules in ProcessTargetNode have been
        /// applied.
        /// </summary>
        protected abstract void SetNodeValue(TD targetDocumentArgument, TargetNode targetNode, TN baseTargetDocumentNode, string value);

        protected abstract TN GetOrCreateElement(TD xmlDocument, TN parentNode, string elementName);

        /// <summary>
        /// When true, empty strings are skipped like null; when false, only null values are skipped
        /// and an empty string is still written.
        /// </summary>
        public bool ShouldIgnoreEmptyValues { get; set; }
        /// <summary>
        /// A non-null value set before loading is used as is and bypasses the provider; an empty
        /// string still ends in TemplateMetaInfoNotFoundException.
        /// </summary>
        public string MetaInfoXml { get; set; }

        /// <summary>
        /// A relative path with a base node starts at that node, otherwise at the document root.
        /// Every component except the last goes through GetOrCreateElement, so shared ancestors are
        /// reused, while the last component always gets a new node. For components [A, B, C], A and
        /// B are found or created and a new C is created under B.
        /// </summary>
        protected TN CreateNewElement(TD xmlDocumentArgument,
                                       TN baseTargetNode, DataPath path, bool isArrayRoot = false)
        {
            TN targetNode = (baseTargetNode != null && path.Relative) ?
                baseTargetNode : GetRootNode(xmlDocumentArgument);

            // With a single component the loop is skipped and the new node hangs directly under
            // the start node.
            for (int i = 0; i < path.PathComponents.Length - 1; ++i)
            {
                targetNode = GetOrCreateElement(xmlDocumentArgument, targetNode, path.PathComponents[i]);
            }

            if (!isArrayRoot)
            {
                return CreateNode(xmlDocumentArgument, targetNode, path.LastPathComponent);
            }

            return CreateArrayRootNode(xmlDocumentArgument, targetNode, path.LastPathComponent);
        }

        protected override void LoadMetaInfo(string templateHandle)
        {
            base.LoadMetaInfo(templateHandle);

            if (MetaInfoXml == null)
            {
                MetaInfoXml = MetaInfoProvider.GetDocumentMetaInfo
                    (templateHandle, MetaInfoTypeHandle);
            }

            // Covers both a null and an empty result from the provider.
            if (string.IsNullOrEmpty(MetaInfoXml))
            {
                throw new TemplateMetaInfoNotFoundException(templateHandle, MetaInfoTypeHandle, null);
            }

            _metaInfo.Initialize(MetaInfoXml);
        }

        /// <summary>
        /// Iterates over the children of the source group and creates one array root element per
        /// child, processing the array content against that child's indexed source path.
        /// </summary>
        private void ProcessTargetArray(TransformationContext exporterContext,
            TD targetDocument, XmlRepresentation xmlRepresentation,
            TargetArray targetArray, DataPath baseSourcePath, TN baseTargetNode)
        {
            string sourceGroup = targetArray.SourceGroup;
            if (exporterContext.ExpressionEvaluationNeeded(sourceGroup))
            {
                sourceGroup = exporterContext.EvaluateExpressions(xmlRepresentation, sourceGroup,
                    baseSourcePath);
            }
            DataPath path = DataPath.Parse(sourceGroup);

            if (path.Relative)
            {
                path = baseSourcePath.Combine((RelativeDataPath)path);
            }

            // Variable names come from the unevaluated SourceGroup text, not from the evaluated
            // path, so expressions see the same names whatever the group evaluated to.
            string pathVariableName = IdentificationUtil.DataToIdentifier(targetArray.SourceGroup) + "_path";
            string indexVariableName = IdentificationUtil.DataToIdentifier(targetArray.SourceGroup) + "_index";

            // With zero children no element is created, and the variables are only unset.
            int count = xmlRepresentation.GetChildCount(path);

            for (int i = 0; i < count; i++)
            {
                DataPath newSourcePath = path.Combine(DataPath.CreateIndexedPath(i));

                exporterContext.Environment.SetValue(pathVariableName, newSourcePath.PathAsString);
                exporterContext.Environment.SetValue(indexVariableName, i.ToString());


                // A relative TargetPath is resolved under baseTargetNode on every iteration, so
                // each item gets its own array root under the same parent.
                TN newBaseTargetNode = CreateNewElement(targetDocument,
                    baseTargetNode, DataPath.Parse(targetArray.TargetPath), true);

                ProcessContent(exporterContext, targetDocument, xmlRepresentation,
                    targetArray.Content, newSourcePath, newBaseTargetNode);
            }

            // Removes the per-item variables so they are not visible to expressions outside this
            // array.
            exporterContext.Environment.UnsetValue(pathVariableName);
            exporterContext.Environment.UnsetValue(indexVariableName);
        }

        protected void ProcessTargetNode(TransformationContext exporterContext, TD targetDocumentArgument,
            XmlRepresentation source, TargetNode targetNode,
            DataPath baseSourcePath, TN baseTargetNode)
        {
            // A node with a condition that does not evaluate to true produces nothing, not even
            // its default value.
            if (targetNode.IfTrue != null && !IfTrue(exporterContext, source, baseSourcePath, targetNode.IfTrue))
            {
                return;
            }

            string value = null;

            TargetNodeSourceNode sourceNode = targetNode.Item as TargetNodeSourceNode;
            if (sourceNode != null)
            {

                DataPath dataRef = DataPath.Parse(sourceNode.DataRef);

                if (dataRef.Relative)
                {
                    dataRef = baseSourcePath.Combine((RelativeDataPath)dataRef);
                }

                value = source.GetValue(dataRef);

                // The default applies only when the source has no value; an empty string from the
                // source is kept and never replaced.
                if (value == null && targetNode.DefaultValue != null)
                {
                    value = targetNode.DefaultValue;

                    if (exporterContext.ExpressionEvaluationNeeded(value))
                    {
                        value = exporterContext.EvaluateExpressions(source,
                            value, baseSourcePath);
                    }
                }
            }
            else if (targetNode.Item is string)
            {
                value = (string)targetNode.Item;

                if (exporterContext.ExpressionEvaluationNeeded(value))
                {
                    value = exporterContext.EvaluateExpressions(source,
                        value, baseSourcePath);
                }
            }

            // Example: with ShouldIgnoreEmptyValues false, a value of "" passes this check and is
            // written as an empty value.
            if (ShouldIgnoreEmptyValues ? !string.IsNullOrEmpty(value) : value != null)
            {
                if (!targetNode.IgnoreCaseCasting)
                {
                    // Any casing other than Lower or Upper leaves the value unchanged;
                    // IgnoreCaseCasting bypasses casing for this node.
                    switch (_metaInfo.ObjectModelRoot.OutputCasing)
                    {
                        case OutputCasing.Lower:
                            value = value.ToLower();
                            break;
                        case OutputCasing.Upper:
                            value = value.ToUpper();
                            break;
                    }
                }

                SetNodeValue(targetDocumentArgument, targetNode, baseTargetNode, value);
            }
        }

        /// <summary>
        /// Modes are tested in order and the first whose Test evaluates to true is processed; later
        /// modes are skipped. Modes with an empty Test never match, and Default runs only when no
        /// mode matched.
        /// </summary>
        private void ProcessSwitch(TransformationContext exporterContext,
            TD targetDocument, XmlRepresentation xmlRepresentation,
            Switch theSwitch, DataPath baseSourcePath, TN baseTargetNode)
        {
            if (theSwitch.Mode != null)
            {
                foreach (SwitchMode mode in theSwitch.Mode)
                {
                    if (!string.IsNullOrEmpty(mode.Test)
                        && IfTrue(exporterContext, xmlRepresentation, baseSourcePath, mode.Test))
                    {
                        ProcessContent(exporterContext, targetDocument, xmlRepresentation, mode,
                            baseSourcePath, baseTargetNode);
                        return;
                    }
                }
            }

            if (theSwitch.Default != null)
            {
                ProcessContent(exporterContext, targetDocument, xmlRepresentation,
                    theSwitch.Default, baseSourcePath, baseTargetNode);
            }
        }

        /// <summary>
        /// The condition is evaluated first when it contains expressions; only a result equal to
        /// "true" ignoring case counts, so "TRUE" is true while "1" or "yes" are false.
        /// </summary>
        protected bool IfTrue(TransformationContext exporterContext, XmlRepresentation source,
            DataPath baseSourcePath, string condition)
        {
            string value = exporterContext.ExpressionEvaluationNeeded(condition)
                ? exporterContext.EvaluateExpressions(source, condition, baseSourcePath)
                : condition;

            return !string.IsNullOrEmpty(value) && value.ToLower().Equals("true");
        }

        /// <summary>
        /// Items are processed in list order, which fixes the order in which target nodes are
        /// created; items of any other type are ignored.
        /// </summary>
        protected void ProcessContent(TransformationContext exporterContext, TD targetDocumentArgument,
            XmlRepresentation xmlRepresentation, Content content,
            DataPath baseSourcePath, TN baseTargetNode)
        {
            if (content == null || content.Items == null)
            {
                return;
            }

            foreach(OutputItem item in content.Items)
            {
                if (item is TargetNode)
                {
                    ProcessTargetNode(exporterContext, targetDocumentArgument, xmlRepresentation, 
                        (TargetNode)item, baseSourcePath, baseTargetNode);
                }
                else if (item is TargetArray)
                {
                    ProcessTargetArray(exporterContext, targetDocumentArgument, xmlRepresentation,
                        (TargetArray)item, baseSourcePath, baseTargetNode);
                }
                else if (item is Switch)
                {
                    ProcessSwitch(exporterContext, targetDocumentArgument, xmlRepresentation,
                        (Switch)item, baseSourcePath, baseTargetNode);
                }
            }
        }

        /// <summary>
        /// Each constant is stored in the environment under its name prefixed with "@", and its
        /// value is evaluated without a base source path.
        /// </summary>
        private void PerformPrecalculation(TransformationContext exporterContext,
            Precalculation precalculation, XmlRepresentation source)
        {
            if (precalculation == null || precalculation.DefineConstant == null) return;
            foreach (DefineConstant defineConstant in precalculation.DefineConstant)
            {
                string variableName = "@" + defineConstant.Name;
                string value = defineConstant.Value;
                if (exporterContext.ExpressionEvaluationNeeded(value))
                {
                    value = exporterContext.EvaluateExpressions(source, value);
                }
                exporterContext.Environment.SetValue(variableName, value);
            }
        }

        /// <summary>
        /// Evaluated after all content is processed, so the precalculated constants are available
        /// while array variables have already been unset.
        /// </summary>
        private string GenerageFileName(TransformationContext exporterContext, string fileNameDefinition,
            XmlRepresentation source)
        {
            if (exporterContext.ExpressionEvaluationNeeded(fileNameDefinition))
            {
                return exporterContext.EvaluateExpressions(source,
                    fileNameDefinition);
            }

            return fileNameDefinition;
        }

        public override void Export(XmlRepresentation source, Stream targetStream, out string filename, out System.Text.Encoding targetEncoding)
        {
            // Prepare runs before the encoding lookup, which reads _metaInfo.ObjectModelRoot.
            base.Prepare(source.TemplateHandle);

            try
            {
                // An unknown encoding name raises ArgumentException, which is turned into an
                // InvalidOperationException that includes the encoding value from the meta info.
                targetEncoding = RalleTro.WELTERIX.DocEngine.
                    Transformation.FnsXml.Encoding.UpperCaseUTF8Encoding.GetEncoding(_metaInfo.ObjectModelRoot.Encoding);
            }
            catch (System.ArgumentException)
            {
                throw new System.InvalidOperationException
                    (string.Format("В метаинформаци указана некорректная кодировка: {0}", _metaInfo.ObjectModelRoot.Encoding));
            }

            // A new context per call keeps environment values from one export out of the next.
            TransformationContext exporterContext =
                new TransformationContext(base.GetExpressionFactory());
            exporterContext.ExLangEmptyValuesAsZeros = ExLangEmptyValuesAsZeros;
            PerformPrecalculation(exporterContext, _metaInfo.ObjectModelRoot.Precalculation, source);

            TD targetDocument = InitDocument();

            // The root path and root node become the base, so relative paths in top-level items
            // resolve from the document root.
            ProcessContent(exporterContext, targetDocument, source,
                    _metaInfo.ObjectModelRoot.Content, DataPath.RootPath, GetRootNode(targetDocument));

            filename = GenerageFileName(exporterContext, _metaInfo.ObjectModelRoot.FileName, source);

            // Post-processing gets the same encoding as serialization and runs before the document
            // is written to the stream.
            PostProcessDocument(targetDocument, targetEncoding);

            ExportDocument(targetDocument, targetStream, targetEncoding);
        }
    }
}
