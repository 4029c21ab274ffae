/*
 * Imports a source document into an editable XmlRepresentation by walking a content tree taken
 * from import meta info, for any document type TD and node type TN. Subclasses parse the input,
 * return its root node, navigate nodes by data path or XPath, and read node values. ProcessContent
 * sends each content item to a handler by its type. Handlers read or compute a string, evaluate
 * expressions in it through a TransformationContext, and write it to target paths. Arrays and
 * switches call ProcessContent again for nested content. Environment variables in the context
 * carry state between items: the input file name, explicitly set variables, and the current array
 * path and index. Some failures are recorded in the protocol, and the import then returns an empty
 * representation instead of the partly filled target.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RalleTro.WELTERIX.DocEngine.ExLang;
using RalleTro.WELTERIX.DocEngine.Transformation.FnsXml.MetaInfo;
using RalleTro.WELTERIX.DocEngine.Transformation.FnsXml.MetaInfo.ObjectModel.Import;
using GeneratedArray = RalleTro.WELTERIX.DocEngine.Transformation.FnsXml.MetaInfo.ObjectModel.Import.GeneratedArray;
using SourceNodeTargetNode = RalleTro.WELTERIX.DocEngine.Transformation.FnsXml.MetaInfo.ObjectModel.Import.SourceNodeTargetNode;

namespace RalleTro.WELTERIX.DocEngine.Transformation.FnsXml
{
    public abstract class TreeImporterBase<TD, TN> : TextImporterBase
    {
        /// <summary>
        /// Filled from MetaInfoXml by LoadMetaInfo. ProcessImport then reads its
        /// ObjectModelRoot.Content as the root of the walk.
        /// </summary>
        protected readonly FnsXmlImportMetaInfo _metaInfo = new FnsXmlImportMetaInfo();

        protected TreeImporterBase(string templateHandle, System.IO.Stream source, string sourceFileName) : base(templateHandle, source, sourceFileName)
        {
        }

        protected TreeImporterBase(string templateHandle, TextImporterOptions options, System.IO.Stream source, string sourceFileName) : base(templateHandle, options, source, sourceFileName)
        {
        }

        public string MetaInfoXml { get; set; }

        protected override void LoadMetaInfo(string templateHandle)
        {
            base.LoadMetaInfo(templateHandle);            
            // Only fetched by template handle when nothing was assigned beforehand, so XML set by
            // the caller takes precedence.
            if (MetaInfoXml == null)
            {
                MetaInfoXml = GetMetaInfoXml(templateHandle);                
            }
            _metaInfo.Initialize(MetaInfoXml);
        }

        /// <summary>
        /// Hook that lets subclasses start from a pre-filled target instead of an empty one.
        /// </summary>
        protected virtual EditableXmlRepresentation InitializeXmlRepresentation(string templateHandle)
        {
            return XmlRepresentation.CreateEmptyEditable(templateHandle);
        }        

        protected override XmlRepresentation ProcessImport(string templateHandle, TransformationProtocol importProtocol)
        {
            var document = InitDocument(importProtocol);

            var importerContext = new TransformationContext(GetExpressionFactory(), importProtocol);
            // Lets expressions in the meta info refer to the name of the input file.
            importerContext.Environment.SetValue("@ИмяВходногоФайла", SourceFileName);

            var target = InitializeXmlRepresentation(templateHandle);
            try
            {

                // Each extra import node from the options becomes a SourceNode with one target
                // path. The Select is lazy and is only enumerated in ProcessAdditionalNodes, after
                // all root content items.
                IEnumerable<SourceNode> additionalSourceNode = null;
                if (ImporterOptions.AdditionalImportNodes != null)
                {
                    additionalSourceNode =
                        ImporterOptions.AdditionalImportNodes.Select(ain => new SourceNode()
                        {
                            Pattern = ain.SourcePath,
                            TargetNode = new[] { new SourceNodeTargetNode() { TargetPath = ain.TargetPath } }
                        });
                }

                // The root node serves as both the current source and the base for relative
                // lookups, and writing starts at the root path. Only this top-level call passes
                // additional nodes.
                ProcessContent(importerContext, target, GetRootNode(document), _metaInfo.ObjectModelRoot.Content, GetRootNode(document), DataPath.RootPath, additionalSourceNode);
            }
            catch (InvalidOperationException ex)
            {
                importProtocol.Errors.Add(new TransformationImportError(ex.Message));
                importProtocol.Status = TransformationStatus.TransformationFail;
                // The partly filled target is discarded; the errors and the failed status are kept
                // in the protocol.
                return XmlRepresentation.CreateEmpty();
            }

            return target;
        }

        protected abstract TD InitDocument(TransformationProtocol importProtocol);

        protected abstract TN GetRootNode(TD document);

        /// <summary>
        /// Items are handled in their meta-info order, so expressions and variables can see the
        /// results of earlier items. Item types not listed below are ignored. A null content or
        /// null item list writes nothing, and the additional nodes are skipped as well.
        /// </summary>
        protected void ProcessContent(TransformationContext importerContext, EditableXmlRepresentation target, TN source, Content content, TN baseSourceNode, DataPath baseTargetPath, IEnumerable<SourceNode> additionalNodes = null)
        {
            if (content == null || content.Items == null)
            {
                return;
            }

            foreach (var contentItem in content.Items)
            {
                if (contentItem is SourceNode)
                {
                    ProcessSourceNode(importerContext, target, (SourceNode)contentItem, baseSourceNode, baseTargetPath);
                }
                else if (contentItem is Source)
                {
                    ProcessSource(importerContext, target, (Source)contentItem, baseTargetPath);
                }
                else if (contentItem is SourceArray)
                {
                    ProcessSourceArray(importerContext, target, source, (SourceArray)contentItem, baseSourceNode, baseTargetPath);
                }
                else if (contentItem is GeneratedArray)
                {
                    ProcessGeneratedArray(importerContext, target, source, (GeneratedArray)contentItem, baseSourceNode, baseTargetPath);
                }
                else if (contentItem is SetEnvironmentVariable)
                {
                    ProcessSetEnvironmentVariable(importerContext, target, source, (SetEnvironmentVariable)contentItem);
                }
                else if (contentItem is Switch)
                {
                    ProcessSwitch(importerContext, target, source, (Switch)contentItem, baseSourceNode, baseTargetPath);
                }
            }

            ProcessAdditionalNodes(importerContext, target, source, baseSourceNode, baseTargetPath, additionalNodes);
        }

        /// <summary>
        /// Writes a literal or computed value from the meta info itself, without reading the source
        /// document. Restrictions are not checked here.
        /// </summary>
        private void ProcessSource(TransformationContext importerContext, EditableXmlRepresentation target, Source sourceNode, DataPath baseTargetPath)
        {
            var value = sourceNode.Value;
            if (value == null)
            {
                return;
            }
            if (importerContext.ExpressionEvaluationNeeded(value))
            {
                value = importerContext.EvaluateExpressions(target, value, baseTargetPath);
            }

            HandleTargetNodes(sourceNode.TargetNode, target, baseTargetPath, value);
        }

        protected abstract string GetSourceNodeValue(TransformationContext importerContext, EditableXmlRepresentation target, SourceNode sourceNode, TN baseSourceNode, DataPath baseTargetPath);

        /// <summary>
        /// A null value from the subclass means nothing is written and no restriction is checked.
        /// Restrictions run after the write, so their conditions, which are evaluated against the
        /// target, can see the value just stored.
        /// </summary>
        private void ProcessSourceNode(TransformationContext importerContext, EditableXmlRepresentation target, SourceNode sourceNode, TN baseSourceNode, DataPath baseTargetPath)
        {
            var value = GetSourceNodeValue(importerContext, target, sourceNode, baseSourceNode, baseTargetPath);
            if (value == null)
            {
                return;
            }

            if (importerContext.ExpressionEvaluationNeeded(value))
            {
                value = importerContext.EvaluateExpressions(target, value, baseTargetPath);
            }

            HandleTargetNodes(sourceNode.TargetNode, target, baseTargetPath, value);

            HandleRestrictions(importerContext, sourceNode.Restriction, target, baseTargetPath);
        }

        /// <summary>
        /// The same value goes to every listed target. A relative path is resolved against the
        /// current group's path, for example an array element; an absolute path is used as is.
        /// </summary>
        protected void HandleTargetNodes(IEnumerable<SourceNodeTargetNode> targetNodes, EditableXmlRepresentation target, DataPath baseTargetPath, string value)
        {
            if (targetNodes == null)
            {
                return;
            }

            foreach (var targetNode in targetNodes)
            {
                var targetPath = DataPath.Parse(targetNode.TargetPath);
                var curTargetPath = targetPath.Relative ? baseTargetPath.Combine((RelativeDataPath)targetPath) : targetPath;
                target.SetDataValue(curTargetPath, value);
            }
        }

        protected void HandleRestrictions(TransformationContext importerContext, IEnumerable<SourceNodeRestriction> restrictions, EditableXmlRepresentation target, DataPath baseTargetPath)
        {
            if (restrictions == null)
            {
                return;
            }

            foreach (var restriction in restrictions)
            {
                // A restriction with an empty condition is skipped. Only a condition that does not
                // evaluate to "true" counts as a failure.
                if (!string.IsNullOrEmpty(restriction.Value) && !IfTrue(importerContext, target, baseTargetPath, restriction.Value))
                {
                    if (restriction.TreatAsError)
                    {
                        // The exception leaves the content walk at once, so no later items or
                        // array elements are processed.
                        throw new InvalidInputDataException(restriction.FailureMessage);
                    }
                    else
                    {
                        // A non-fatal failure only records a warning and marks the protocol status
                        // as warning; the import goes on.
                        importerContext.TransformationProtocol.Warnings.Add(new TransformationMessage
                        {
                            MessageText = restriction.FailureMessage
                        });

                        importerContext.TransformationProtocol.Status = TransformationStatus.TransformationWarning;
                    }
                }
            }
        }

        /// <summary>
        /// Overridable. By default each extra node is handled like a SourceNode from the meta info,
        /// against the current base node and path.
        /// </summary>
        protected virtual void ProcessAdditionalNodes(TransformationContext importerContext, EditableXmlRepresentation target, TN source, TN baseSourceNode, DataPath baseTargetPath, IEnumerable<SourceNode> additionalNodes)
        {
            if (additionalNodes == null)
            {
                return;
            }

            foreach (var sourceNode in additionalNodes)
            {
                ProcessSourceNode(importerContext, target, sourceNode, baseSourceNode, baseTargetPath);
            }
        }

        protected virtual void ProcessSetEnvironmentVariable(TransformationContext importerContext, EditableXmlRepresentation target, TN source, SetEnvironmentVariable contentItem)
        {
            string value = null;
            // A Value in the meta info takes precedence over SourceXPath. If neither is given, the
            // variable is set to null.
            if (contentItem.Value != null)
            {
                // Unlike other evaluations, this one passes no base target path.
                value = importerContext.ExpressionEvaluationNeeded(contentItem.Value) ? importerContext.EvaluateExpressions(target, contentItem.Value) : contentItem.Value;
            }
            else if (!string.IsNullOrEmpty(contentItem.SourceXPath))
            {
                value = GetValueByXpath(source, contentItem.SourceXPath);
            }

            importerContext.Environment.SetValue(contentItem.Name, value);
        }

        protected abstract string GetValueByXpath(TN source, string xpath);

        /// <summary>
        /// The first mode whose non-empty Test evaluates to "true" wins and later modes are not
        /// checked. Default runs only when no mode matched. If there are no modes and no Default,
        /// nothing happens.
        /// </summary>
        private void ProcessSwitch(TransformationContext importerContext, EditableXmlRepresentation target, TN source, Switch theSwitch, TN baseSourceNode, DataPath baseTargetPath)
        {
            if (theSwitch.Mode != null)
            {
                foreach (var switchMode in theSwitch.Mode)
                {
                    if (!string.IsNullOrEmpty(switchMode.Test) && IfTrue(importerContext, target, baseTargetPath, switchMode.Test))
                    {
                        ProcessContent(importerContext, target, source, switchMode, baseSourceNode, baseTargetPath);
                        return;
                    }
                }
            }

            if (theSwitch.Default != null)
            {
                ProcessContent(importerContext, target, source, theSwitch.Default, baseSourceNode, baseTargetPath);
            }
        }

        private void ProcessSourceArray(TransformationContext importerContext, EditableXmlRepresentation target, TN source, SourceArray sourceArray, TN baseSourceNode, DataPath baseTargetPath)
        {
            // SourcePath is used when it is non-empty; otherwise SourceXPath is used. A null
            // result, such as a missing parent node, skips the array entirely.
            IEnumerable<TN> sourceNodes = !string.IsNullOrEmpty(sourceArray.SourcePath) ? GetSourceArrayNodesByDataPath(baseSourceNode, sourceArray.SourcePath) : GetSourceArrayNodesByXPath(baseSourceNode, sourceArray.SourceXPath, importerContext, target, baseTargetPath);
            if (sourceNodes == null) return;
            CopyNodes(importerContext, target, sourceArray.TargetGroup, sourceArray.Content, baseTargetPath, sourceNodes);
        }

        protected abstract void ProcessGeneratedArray(TransformationContext importerContext, EditableXmlRepresentation target, TN source, GeneratedArray generatedArray, TN baseSourceNode, DataPath baseTargetPath);

        protected abstract IEnumerable<TN> GetSourceArrayNodesByXPath(TN initialXmlNode, string xPathAsString, TransformationContext importerContext, EditableXmlRepresentation target, DataPath baseTargetPath);

        protected void CopyNodes(TransformationContext importerContext, EditableXmlRepresentation target, string targetGroup, Content content, DataPath baseTargetPath, IEnumerable<TN> nodes)
        {
            // Keeps the unevaluated group text, so the names of the path and index variables stay
            // the same however the expression evaluates.
            var destinationGroup = targetGroup;
            if (importerContext.ExpressionEvaluationNeeded(targetGroup))
            {
                targetGroup = importerContext.EvaluateExpressions(target, targetGroup, baseTargetPath);
            }
            var targetDataPath = DataPath.Parse(targetGroup);
            DataPath groupBaseTargetPath;
            if (targetDataPath.Relative)
            {
                groupBaseTargetPath = baseTargetPath.Combine((RelativeDataPath)targetDataPath);
            }
            else
            {
                groupBaseTargetPath = targetDataPath;
            }

            string currentPathVarName = IdentificationUtil.DataToIdentifier(destinationGroup) + "_path";
            string currentIndexVarName = IdentificationUtil.DataToIdentifier(destinationGroup) + "_index";
            int currentIndex = 0;
            // Each source node gets the first index slot that is absent or empty in the target, so
            // existing data is never overwritten. For example, if slots 0 and 1 hold data and slot
            // 2 is absent, the loop stops with currentIndex 3 and writes to slot 2.
            foreach (var currentSourceNode in nodes)
            {
                DataPath currentTargetPath;
                do
                {
                    currentTargetPath = groupBaseTargetPath.Combine(DataPath.CreateIndexedPath(currentIndex));
                    currentIndex++;
                } while (target.HasPath(currentTargetPath) && !target.IsGroupEmpty(currentTargetPath));

                // Published so that expressions in nested content can refer to the current element
                // path and its index.
                importerContext.Environment.SetValue(currentPathVarName, currentTargetPath.PathAsString);
                // One is subtracted because the loop has already advanced past the chosen slot; in
                // the example above the index published is "2".
                importerContext.Environment.SetValue(currentIndexVarName, (currentIndex - 1).ToString());

                // The current node is both source and base node, so paths in the nested content
                // are relative to the element.
                ProcessContent(importerContext, target, currentSourceNode, content, currentSourceNode, currentTargetPath);
                // If the element produced no data, the slot is given back, so the next source node
                // reuses it and no empty gaps are left.
                if (target.IsGroupEmpty(currentTargetPath))
                {
                    currentIndex--;
                }
            }
            // Removed after the loop so that content after the array does not see the last
            // element's values.
            importerContext.Environment.UnsetValue(currentPathVarName);
            importerContext.Environment.UnsetValue(currentIndexVarName);
        }

        /// <summary>
        /// A single-component path like "Item" lists the children of the base node named "Item". A
        /// longer path first walks to the parent through all components but the last, then lists
        /// the parent's children named by the last component.
        /// </summary>
        private IEnumerable<TN> GetSourceArrayNodesByDataPath(TN baseSourceNode, string sourcePathString)
        {
            var sourcePath = DataPath.Parse(sourcePathString);
            var straightPathWithoutLast = sourcePath.GetThisPathWithoutLastPathComponent();
            TN groupXmlNode;
            if (straightPathWithoutLast.PathComponents.Length == 0)
            {
                groupXmlNode = baseSourceNode;
            }
            else
            {
                groupXmlNode = GetNode(baseSourceNode, straightPathWithoutLast);
            }

            if (groupXmlNode == null)
            {
                return null;
            }

            var arrayNodeName = straightPathWithoutLast.PathComponents.Length == 0 ? sourcePath.PathAsString : sourcePath.LastPathComponent;

            return GetMultipleChildNodes(groupXmlNode, arrayNodeName);
        }

        protected abstract TN GetNode(TN initialXmlNode, DataPath path);

        protected abstract IEnumerable<TN> GetMultipleChildNodes(TN baseArraySourceNode, string nodesPath);
        /// <summary>
        /// Only a result equal to "true", ignoring case, counts as true. Null, empty, "1" or "yes"
        /// all give false.
        /// </summary>
        protected bool IfTrue(TransformationContext importerContext, XmlRepresentation source, DataPath baseTargetPath, string condition)
        {
            var outerConditionResult = importerContext.ExpressionEvaluationNeeded(condition) ? importerContext.EvaluateExpressions(source, condition, baseTargetPath) : condition;
            return !string.IsNullOrEmpty(outerConditionResult) && outerConditionResult.ToLower().Equals("true");
        }
        
        protected override XmlRepresentation ImportInternal(string templateHandle, TransformationProtocol importProtocol, Jalmevo.WELTERIX.DocEngine.Interaction.ProcessProgress.IProcessProgress processProgress)
        {

            try
            {
                Prepare(templateHandle);
                // Progress is set after preparation and then increased after the import, each time
                // as a fraction of StepCount truncated to an int. For example, with StepCount 10
                // and a stage part of 0.35, 3 steps are counted.
                if (processProgress != null) processProgress.CompletedSteps = (int)(processProgress.StepCount * GetTemplateStagePart);
                var xmlRepresentation = ProcessImport(templateHandle, importProtocol);
                if (processProgress != null) processProgress.CompletedSteps += (int)(processProgress.StepCount * ImportStagePart);
                return xmlRepresentation;
            }
            catch (InvalidInputDataException ex)
            {
                importProtocol.Errors.Add(new TransformationImportError(ex.Message));
                importProtocol.Status = TransformationStatus.TransformationFail;
            }
            catch (IncorrectMetaInfoException ex)
            {
                importProtocol.Errors.Add(new TransformationImportError(ex.Message));
                importProtocol.Status = TransformationStatus.TransformationFail;
            }
            finally
            {
                // Runs on success, after handled failures, and also when other exceptions pass
                // through uncaught.
                CleanOnImportEnds();
            }

            // Only reached after one of the two handled exceptions; the protocol then holds the
            // message and the failed status.
            return XmlRepresentation.CreateEmpty();
        }

        /// <summary>
        /// Same import with no progress reporting.
        /// </summary>
        protected override XmlRepresentation ImportInternal(string templateHandle, TransformationProtocol importProtocol)
        {
            return ImportInternal(templateHandle, importProtocol, null);
        }

        /// <summary>
        /// Default does nothing; subclasses release per-import resources here.
        /// </summary>
        protected virtual void CleanOnImportEnds() {}
    }
}
