/*
 * Builds an FNS TXT file from a document's XML representation, following export metainformation
 * loaded for the document's template. Export walks the metainformation content tree recursively:
 * ProcessContent dispatches to target nodes, arrays, text and switches, and each of them appends
 * lines to an in-memory FnsTxtDocument. One context object is shared by the whole walk and carries
 * constants, output casing and a list of delayed nodes. Delayed nodes get placeholder lines first
 * and are filled in only after all content is generated and the counter totals are stored; then
 * the file name is computed and the document is written out. ExportStatusTips separately copies
 * evaluated status values into an editable representation.
 */
using System;
using System.Collections.Generic;
using System.Text;
using RalleTro.WELTERIX.DocEngine.Transformation.FnsTxt.MetaInfo;
using System.IO;
using RalleTro.WELTERIX.DocEngine.Transformation.FnsTxt.MetaInfo.ObjectModel.Export;
using RalleTro.WELTERIX.DocEngine.ExLang;

namespace RalleTro.WELTERIX.DocEngine.Transformation.FnsTxt
{
    /// <summary>
    /// Экспортер документов в формат ФНС TXT.
    /// </summary>
    public class FnsTxtExporter : TextExporterBase
    {
        /// <summary>
        /// One metainformation instance is reused across calls and re-initialized by LoadMetaInfo,
        /// so each export reads the template that was loaded last.
        /// </summary>
        private readonly FnsTxtExportMetaInfo _metaInfo = new FnsTxtExportMetaInfo();
        /// <summary>
        /// Type key passed to MetaInfoProvider to select the FNS TXT export metainformation of a
        /// template.
        /// </summary>
        private const string MetaInfoTypeHandle = "fnstxt-export";
        /// <summary>
        /// Root group in the editable representation; ExportStatusTips appends one indexed entry
        /// under it per call.
        /// </summary>
        private const string StatusTipGroupName = "Файл/Пакет";
        /// <summary>
        /// Загружает метаинформацию о трансформации документа.
        /// </summary>
        /// <param name="templateHandle">Обработчик шаблона, для которого загружается метаинформация.</param>
        protected override void LoadMetaInfo(string templateHandle)
        {
            base.LoadMetaInfo(templateHandle);
            // The base metainformation is loaded first; then the export metainformation for the
            // same template is fetched and fills the shared _metaInfo.
            var metaInfo = MetaInfoProvider.GetDocumentMetaInfo(templateHandle, MetaInfoTypeHandle);
            _metaInfo.Initialize(metaInfo);
        }

        /// <summary>
        /// Экспортирует электронное представление документа в формат ФНС TXT.
        /// </summary>
        /// <param name="source">Электронное представление документа.</param>
        /// <param name="targetStream">Поток, куда будет записан электронный документ.</param>
        /// <param name="filename">Имя файла, под которым будет сохранен электронный документ.</param>
        /// <param name="targetEncoding">В этом параметре будет возвращена кодировка, в которую экспортирован документ.</param>
        public override void Export(XmlRepresentation source, Stream targetStream, out string filename, out Encoding targetEncoding)
        {
            Prepare(source.TemplateHandle);

            try 
            {
                // The encoding name comes from the metainformation. Encoding.GetEncoding throws
                // ArgumentException for an unknown name, and that is rethrown as
                // InvalidOperationException quoting the bad value.
                targetEncoding = System.Text.Encoding.GetEncoding(_metaInfo.ObjectModelRoot.Encoding);
            }
            catch(ArgumentException)
            {
                throw new InvalidOperationException(String.Format("В метаинформаци указана некорректная кодировка: {0}", _metaInfo.ObjectModelRoot.Encoding));
            }

            // A fresh context for each export holds the environment values, the output casing and
            // the delayed-node list used by all processing methods below.
            var exporterContext = new FnsTxtExporterContext(GetExpressionFactory());

            // Casing is overridden only when the metainformation specifies it; otherwise the
            // context keeps its own default.
            if (_metaInfo.ObjectModelRoot.OutputCasingSpecified)
            {
                exporterContext.OutputCasing = _metaInfo.ObjectModelRoot.OutputCasing;
            }

            // Constants are stored in the environment before any content is processed, so they are
            // already present when content expressions are evaluated.
            PerformPrecalculation(exporterContext, _metaInfo.ObjectModelRoot.Precalculation, source);

            // Counters start from scratch on every export and are incremented only while content
            // is processed.
            var counters = CreateCounters(_metaInfo.ObjectModelRoot.Counters);
            // Disposing the StreamWriter also closes targetStream, so the caller's stream cannot
            // be used after Export returns.
            using (TextWriter tw = new StreamWriter(targetStream, targetEncoding))
            {
                // Lines are collected in memory because delayed values are written into earlier
                // lines after all content has been generated.
                var fdoc = FnsTxtDocument.CreateEmpty();

                ProcessContent(exporterContext, counters, fdoc, source, _metaInfo.ObjectModelRoot.Content, DataPath.RootPath);

                // Counter totals are stored as @Name environment values only after all content is
                // done, so the delayed nodes and the file name evaluated next run with the final
                // counts.
                PutCountersToEnvironment(exporterContext, counters);

                PostProcessDelayedTargetNodes(exporterContext, fdoc, source);

                filename = GenerageFileName(exporterContext, _metaInfo.ObjectModelRoot.FileName, source);

                // Nothing reaches the stream until the whole document, including the delayed
                // values, is complete.
                fdoc.WriteTo(tw);
                tw.Flush();
            }

        }

        /// <summary>
        /// Записывает сведения о состоянии выгрузки документа в редактируемое представление, используя выражения трансформации WELTERIX.
        /// </summary>
        /// <param name="source">Электронное представление документа.</param>
        public override void ExportStatusTips(XmlRepresentation source, EditableXmlRepresentation target)
        {
            Prepare(source.TemplateHandle);
            TransformationContext exporterContext = new TransformationContext(GetExpressionFactory());
            // Without StatusTips metainformation, target is left untouched.
            var result = _metaInfo.ObjectModelRoot.StatusTips;
            if (result == null)
            {
                return;
            }

            // Appends a new indexed entry under the group. The returned index, for example 2,
            // builds paths such as Файл/Пакет/[2]/Титул.
            int count = target.AppendEmptyIndexedGroup(
                DataPath.Parse(StatusTipGroupName));
            if (result.Title != null)
            {
                string title = result.Title;
                if (exporterContext.ExpressionEvaluationNeeded(title))
                {
                    title = exporterContext.EvaluateExpressions(source, title, DataPath.RootPath);
                }

                target.SetDataValue(DataPath.Parse(StatusTipGroupName + "/[" + count.ToString() + "]/Титул"), title);
            }
            // Path of the record list inside this entry; each status tip appends one indexed
            // record under it.
            DataPath dataPathFromGroup = DataPath.Parse(StatusTipGroupName + "/[" + count.ToString() + "]/Запись");
            foreach (var sd in result.StatusTip)
            {
                // The record is appended before the condition is checked, so a tip whose condition
                // is false or whose value is empty still leaves an empty record.
                int recordIndex = target.AppendEmptyIndexedGroup(dataPathFromGroup);

                string tmpPath = StatusTipGroupName + "/[" + count.ToString() + "]/Запись/[" + recordIndex + "]/Значение";

                if ((sd.IfTrue == null) || IfTrue(exporterContext, source, DataPath.RootPath, sd.IfTrue))
                {
                    string resultValue = null;
                    if (sd.Item is TargetNodeSourceNode)
                    {
                        TargetNodeSourceNode tn = (TargetNodeSourceNode)sd.Item;
                        // DataRef is parsed from the root; unlike target nodes, no base path is
                        // combined here.
                        resultValue = source.GetValue(DataPath.Parse(tn.DataRef));

                        // The default applies only when the source returns null, not when it
                        // returns an empty string.
                        if ((resultValue == null) && (sd.DefaultValue != null))
                        {
                            resultValue = sd.DefaultValue;
                            if (exporterContext.ExpressionEvaluationNeeded(resultValue))
                            {
                                resultValue = exporterContext.EvaluateExpressions(source, resultValue, DataPath.RootPath);
                            }
                        }
                    }
                    else if (sd.Item is string)
                    {
                        resultValue = (string)sd.Item;
                        if (exporterContext.ExpressionEvaluationNeeded(resultValue))
                        {
                            resultValue = exporterContext.EvaluateExpressions(source, resultValue, DataPath.RootPath);
                        }
                    }
                    // Null or empty values are not stored, so the record stays empty.
                    if (!String.IsNullOrEmpty(resultValue))
                    {
                        target.SetDataValue(DataPath.Parse(tmpPath), resultValue);
                    }
                }
            }
        }

        /// <summary>
        /// Runs after all content and counters are done. For each delayed node queued by
        /// ProcessTargetNode, it re-checks the node's condition with the base path captured when
        /// the node was queued. It then evaluates the value (null becomes empty), applies casing
        /// and overwrites the placeholder line found by node name. If the condition is false, the
        /// placeholder keeps its null value. Delayed nodes never increment counters.
        /// </summary>
        private void PostProcessDelayedTargetNodes(FnsTxtExporterContext exporterContext, FnsTxtDocument target, XmlRepresentation source)
        {
            foreach (var info in exporterContext.DelayedTargetNodeInfos)
            {
                var tagretNodeName = info.TargetNode.NodeName;
                if ((info.TargetNode.IfTrue == null) || IfTrue(exporterContext, source, info.BaseSourcePath, info.TargetNode.IfTrue))
                {
                    var targetNodeValue = GetProcessedTargetNodeValue(exporterContext, source, info.TargetNode, info.BaseSourcePath) ?? string.Empty;
                    var line = target.FindByName(tagretNodeName);
                    if (line != null)
                    {
                        line.Value = PostProcessValue(exporterContext, targetNodeValue);
                    }
                }
            }
        }

        /// <summary>
        /// Applies the context casing: under Upper, "abc" becomes "ABC". OutputCasing.None returns
        /// the input unchanged. ToUpper and ToLower use the current culture.
        /// </summary>
        private string PostProcessValue(FnsTxtExporterContext exporterContext, string value)
        {
            string ret = value;

            switch(exporterContext.OutputCasing) 
            {
                case OutputCasing.Upper:
                    ret = value.ToUpper();
                    break;
                case OutputCasing.Lower:
                    ret = value.ToLower();
                    break;
            }
            return ret;
        }

        private void PutCountersToEnvironment(FnsTxtExporterContext exporterContext, IList<CounterInfo> counters)
        {
            foreach (var counter in counters)
            {
                exporterContext.Environment.SetValue("@" + counter.Name, counter.Value.ToString());
            }
        }

        /// <summary>
        /// Evaluates each DefineConstant in document order, without a base path, and stores it
        /// under "@" plus its name. Nothing happens when the precalculation or its constant list is
        /// absent.
        /// </summary>
        private void PerformPrecalculation(FnsTxtExporterContext exporterContext, Precalculation precalculation, XmlRepresentation source)
        {
            if ((precalculation == null) || (precalculation.DefineConstant == null))
            {
                return;
            }

            foreach (var defineConstant in precalculation.DefineConstant)
            {
                var name = "@" + defineConstant.Name;
                var value = defineConstant.Value;
                if (exporterContext.ExpressionEvaluationNeeded(value))
                {
                    value = exporterContext.EvaluateExpressions(source, value);
                }
                exporterContext.Environment.SetValue(name, value);
            }
        }

        /// <summary>
        /// Wraps each configured counter in a CounterInfo built from its name and regular
        /// expression. A missing or empty list yields an empty list, so callers can iterate without
        /// null checks.
        /// </summary>
        private IList<CounterInfo> CreateCounters(Counters counters)
        {

            if ((counters == null) || (counters.Counter == null) || (counters.Counter.Length == 0))
            {
                return new List<CounterInfo>();
            }
            var ret = new List<CounterInfo>();

            foreach (var fnstxtCounter in counters.Counter)
            {
                ret.Add(new CounterInfo(fnstxtCounter.Name, fnstxtCounter.RegExp));
            }

            return ret;
        }

        /// <summary>
        /// Returns the definition as is unless it contains expressions; in that case it is
        /// evaluated against the root of the source.
        /// </summary>
        private string GenerageFileName(FnsTxtExporterContext exporterContext, string fileNameDefinition, XmlRepresentation source)
        {
            string ret = fileNameDefinition;

            if (exporterContext.ExpressionEvaluationNeeded(fileNameDefinition))
            {
                ret = exporterContext.EvaluateExpressions(source, fileNameDefinition);
            }
            else
            {
                ret = fileNameDefinition;
            }

            return ret;
        }

        /// <summary>
        /// Items are processed in the order the metainformation lists them, dispatching on runtime
        /// type; items of other types are ignored. Arrays and switches call back into this method
        /// with their own content and base path, which makes the walk recursive.
        /// </summary>
        private void ProcessContent(FnsTxtExporterContext exporterContext, IList<CounterInfo> counters, FnsTxtDocument target, XmlRepresentation source, Content content, DataPath baseSourcePath)
        {
            if ((content == null) || (content.Items == null))
            {
                return;
            }

            foreach (var item in content.Items)
            {
                if (item is TargetNode)
                {
                    ProcessTargetNode(exporterContext, counters, target, source, (TargetNode)item, baseSourcePath);
                }
                else if (item is TargetArray)
                {
                    ProcessTargetArray(exporterContext, counters, target, source, (TargetArray)item, baseSourcePath);
                }
                else if (item is RalleTro.WELTERIX.DocEngine.Transformation.FnsTxt.MetaInfo.ObjectModel.Export.Text)
                {
                    ProcessText(exporterContext, target, source, (RalleTro.WELTERIX.DocEngine.Transformation.FnsTxt.MetaInfo.ObjectModel.Export.Text)item, baseSourcePath);
                }
                else if (item is Switch)
                {
                    ProcessSwitch(exporterContext, counters, target, source, (Switch)item, baseSourcePath);
                }
            }
        }

        /// <summary>
        /// Emits a delimiter line holding the text, evaluated relative to the base path, when its
        /// condition is absent or true.
        /// </summary>
        private void ProcessText(FnsTxtExporterContext exporterContext, FnsTxtDocument target, XmlRepresentation source, RalleTro.WELTERIX.DocEngine.Transformation.FnsTxt.MetaInfo.ObjectModel.Export.Text text, DataPath baseSourcePath)
        {
            if ((text.IfTrue == null) || IfTrue(exporterContext, source, baseSourcePath, text.IfTrue))
            {
                string resultValue = text.Value;

                if (exporterContext.ExpressionEvaluationNeeded(resultValue))
                {
                    resultValue = exporterContext.EvaluateExpressions(source, resultValue, baseSourcePath);
                }

                target.AddLine(new FnsTxtDelimiterLine(resultValue));
            }
        }

        private void ProcessTargetNode(FnsTxtExporterContext exporterContext, IList<CounterInfo> counters, FnsTxtDocument target,
            XmlRepresentation source, TargetNode targetNode, DataPath baseSourcePath)
        {
            // A delayed node gets a placeholder line now, which fixes its position, and the node
            // is queued with its current base path. Its condition is checked later, in
            // PostProcessDelayedTargetNodes, not here.
            if (targetNode.Delayed)
            {
                target.AddLine(new FnsTxtValueLine(targetNode.NodeName, null, true));

                var delayedInfo = new DelayedTargetNodeInfo();
                delayedInfo.TargetNode = targetNode;
                delayedInfo.BaseSourcePath = baseSourcePath;

                exporterContext.DelayedTargetNodeInfos.Add(delayedInfo);
            }
            else if ((targetNode.IfTrue == null) || IfTrue(exporterContext, source, baseSourcePath, targetNode.IfTrue))
            {
                string resultValue = GetProcessedTargetNodeValue(exporterContext, source, targetNode, baseSourcePath);

                // A null value emits no line and is not counted; an empty string still emits a
                // line and increments counters.
                if (resultValue != null)
                {
                    CheckCounters(counters, targetNode);

                    resultValue = PostProcessValue(exporterContext, resultValue);

                    target.AddLine(new FnsTxtValueLine(targetNode.NodeName, resultValue));
                }
            }
        }

        /// <summary>
        /// A condition holds only if, after evaluation when it contains expressions, it equals
        /// "true" ignoring case: "True" passes, while "1", "yes", null and empty fail.
        /// </summary>
        private bool IfTrue(TransformationContext exporterContext, XmlRepresentation source, DataPath baseSourcePath, string condition)
        {
            string result;
            if (exporterContext.ExpressionEvaluationNeeded(condition))
            {
                result = exporterContext.EvaluateExpressions(source, condition, baseSourcePath);
            }
            else
            {
                result = condition;
            }
            return !String.IsNullOrEmpty(result) && (result.ToLower().Equals("true"));
        }

        /// <summary>
        /// Every counter whose regular expression matches the node name is incremented, so one line
        /// can raise several counters.
        /// </summary>
        private void CheckCounters(IList<CounterInfo> counters, TargetNode targetNode)
        {
            foreach (var counter in counters)
            {
                if (counter.Regexp.IsMatch(targetNode.NodeName))
                {
                    counter.IncrementCounterValue();
                }
            }
        }

        /// <summary>
        /// The value comes either from a source node or from a literal Value. A relative DataRef is
        /// combined with the base path, so inside the third item of an array it resolves under
        /// index [2]. The default is used only when the source returns null, and it is evaluated as
        /// well. Any other Item, including null, yields null, and the caller then skips the node.
        /// </summary>
        private static string GetProcessedTargetNodeValue(FnsTxtExporterContext exporterContext,
            XmlRepresentation source, TargetNode targetNode, DataPath baseSourcePath)
        {
            string resultValue = null;
            if (targetNode.Item is TargetNodeSourceNode)
            {
                TargetNodeSourceNode tn = (TargetNodeSourceNode)targetNode.Item;
                DataPath path = DataPath.Parse(tn.DataRef, false);
                if (path.Relative)
                {
                    path = baseSourcePath.Combine((RelativeDataPath)path);
                }
                resultValue = source.GetValue(path);
                if ((resultValue == null) && (targetNode.DefaultValue != null))
                {
                    resultValue = targetNode.DefaultValue;
                    if (exporterContext.ExpressionEvaluationNeeded(resultValue))
                    {
                        resultValue = exporterContext.EvaluateExpressions(source, resultValue, baseSourcePath);
                    }
                }
            }
            else if (targetNode.Item is string)
            {
                resultValue = (string)targetNode.Item;
                if (exporterContext.ExpressionEvaluationNeeded(resultValue))
                {
                    resultValue = exporterContext.EvaluateExpressions(source, resultValue, baseSourcePath);
                }
            }

            return resultValue;
        }

        private void ProcessTargetArray(FnsTxtExporterContext exporterContext, IList<CounterInfo> counters, FnsTxtDocument target,
            XmlRepresentation source, TargetArray targetArray, DataPath baseSourcePath)
        {
            // A relative source group resolves under the current base path, which lets arrays nest
            // inside other arrays.
            DataPath path = DataPath.Parse(targetArray.SourceGroup);
            if (path.Relative)
            {
                path = baseSourcePath.Combine((RelativeDataPath)path);
            }

            // When the group is absent and RunAtLeastOnce is set, the content runs once with index
            // 0, so its lines still appear. Otherwise the content runs once per child: three
            // children give indexes 0, 1 and 2.
            if (!source.HasPath(path) && targetArray.RunAtLeastOnce)
            {
                ProcessContent(exporterContext, counters, target, source, targetArray.Content, path.Combine(DataPath.CreateIndexedPath(0)));
            }
            else
            {
                int sourceNodeCount = source.GetChildCount(path);

                for (int i = 0; i < sourceNodeCount; i++)
                {
                    ProcessContent(exporterContext, counters, target, source, targetArray.Content, path.Combine(DataPath.CreateIndexedPath(i)));
                }
            }

        }

        private void ProcessSwitch(FnsTxtExporterContext exporterContext, IList<CounterInfo> counters, FnsTxtDocument target,
            XmlRepresentation source, Switch theSwitch, DataPath baseSourcePath)
        {
            // Modes are tested in order, and the first one whose Test is non-empty and true runs
            // and returns, so later modes and Default are skipped. Modes with an empty Test never
            // match; Default runs only when no mode matched.
            if (theSwitch.Mode != null)
            {
                foreach (var mode in theSwitch.Mode)
                {
                    if (!String.IsNullOrEmpty(mode.Test) && IfTrue(exporterContext, source, baseSourcePath, mode.Test))
                    {
                        ProcessContent(exporterContext, counters, target, source, mode, baseSourcePath);

                        return;
                    }
                }
            }
            if (theSwitch.Default != null)
            {
                ProcessContent(exporterContext, counters, target, source, theSwitch.Default, baseSourcePath);
            }
        }
    }
}
