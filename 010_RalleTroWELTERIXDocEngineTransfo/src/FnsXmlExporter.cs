/*
 * Turns an XmlRepresentation into an XML file by following template metadata of the
 * "fnsxml-export" kind, and can also write status tips into an editable representation. Export
 * loads the metadata through Prepare, sets precalculated constants in a TransformationContext, and
 * adds processing instructions. ProcessContent then walks the metadata's content tree and
 * dispatches to ProcessTargetNode, ProcessTargetArray and ProcessSwitch, which call one another
 * recursively while carrying a source path and a target node. Path helpers reuse intermediate
 * elements but always create a new last element. After the declaration, schema and namespace
 * attributes are added, empty elements are pruned and the document is written in the encoding the
 * metadata names.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;

using Jalmevo.WELTERIX.DocEngine.Interaction;
using RalleTro.WELTERIX.DocEngine;
using RalleTro.WELTERIX.DocEngine.ExLang;
using RalleTro.WELTERIX.DocEngine.Transformation.FnsXml.MetaInfo;
using RalleTro.WELTERIX.DocEngine.Transformation.FnsXml.MetaInfo.ObjectModel.Export;

namespace RalleTro.WELTERIX.DocEngine.Transformation.FnsXml
{
    public class FnsXmlExporter : TextExporterBase
    {
        /// <summary>
        /// Root group of the status-tip data. Each ExportStatusTips call appends one indexed
        /// package under it.
        /// </summary>
        private const string StatusTipGroupName = "Файл/Пакет";

        /// <summary>
        /// One metadata object per exporter, filled by LoadMetaInfo. Every export and status-tip
        /// method reads it through ObjectModelRoot, so those methods depend on it having been
        /// initialized.
        /// </summary>
        private readonly FnsXmlExportMetaInfo _metaInfo = new FnsXmlExportMetaInfo();

        /// <summary>
        /// Kind of metadata asked for alongside the template handle. Subclasses can override it to
        /// read a differently named metadata set with the same structure.
        /// </summary>
        protected virtual string MetaInfoTypeHandle => "fnsxml-export";

        /// <summary>
        /// When true, the writer in Export indents the output. Otherwise it writes the document
        /// without added whitespace.
        /// </summary>
        public bool ShouldFormatOutputDocument { get; set; }

        /// <summary>
        /// Controls ProcessTargetNode: when true, an empty string from the source is skipped like
        /// null. When false, only null is skipped and "" produces an empty element or attribute.
        /// </summary>
        public bool ShouldIgnoreEmptyValues { get; set; }

        protected override void LoadMetaInfo(string templateHandle)
        {
            base.LoadMetaInfo(templateHandle);

            // An empty or missing metadata text is treated as absent, so the exception below is
            // thrown instead of initializing from nothing.
            string metaInfo = MetaInfoProvider.GetDocumentMetaInfo(templateHandle, MetaInfoTypeHandle);
            if (string.IsNullOrEmpty(metaInfo))
                throw new TemplateMetaInfoNotFoundException(templateHandle, MetaInfoTypeHandle, null);

            _metaInfo.Initialize(metaInfo);
        }

        public override void Export(XmlRepresentation source, Stream targetStream,
            out string filename, out System.Text.Encoding targetEncoding)
        {
            // Prepare with the template handle comes first. Every _metaInfo read below happens
            // after it.
            Prepare(source.TemplateHandle);

            // http://www.microsoft.com/globaldev/getWR/steps/wrg_codepage.mspx
            try
            {
                // Encoding.GetEncoding throws ArgumentException for an unknown name. That case is
                // rethrown as InvalidOperationException that names the configured encoding, and
                // other exception types pass through unchanged.
                targetEncoding = System.Text.Encoding.GetEncoding(_metaInfo.ObjectModelRoot.Encoding);
            }
            catch (ArgumentException)
            {
                throw new InvalidOperationException
                    ($"В метаинформаци указана некорректная кодировка: {_metaInfo.ObjectModelRoot.Encoding}");
            }

            // определить необходимость записи XML-вставки
            bool createXmlDeclaration = ShouldCreateXmlDeclaration;
            // The metadata flag overrides the virtual default only when it is marked as specified.
            // An unset flag keeps ShouldCreateXmlDeclaration.
            if
                (_metaInfo.ObjectModelRoot.CreateXmlDeclarationSpecified)
                createXmlDeclaration = _metaInfo.ObjectModelRoot.CreateXmlDeclaration;
            // определить схему
            string schemaLocation = _metaInfo.ObjectModelRoot.SchemaLocation;
            // сформировать словарь пространств имен
            var namespaces =
                new Dictionary<string, string>();
            // Metadata may omit the namespace list entirely, and then no xmlns attributes are
            // written.
            if (_metaInfo.ObjectModelRoot.Namespaces != null)
            {
                foreach (var ns in _metaInfo.ObjectModelRoot.Namespaces.Namespace)
                {
                    // The first declaration wins. A later entry whose prefix or URI is already
                    // present is dropped, so each prefix and each URI appears at most once on the
                    // root.
                    if
                        (!namespaces.ContainsKey(ns.Prefix)
                         && !namespaces.ContainsValue(ns.URI)
                    )
                        namespaces.Add(ns.Prefix, ns.URI);
                }
            }
            // BuildInitialXmlDocument is virtual, so subclasses can start from a preconfigured
            // document.
            var newDocument = BuildInitialXmlDocument();
            var exporterContext = new TransformationContext(GetExpressionFactory())
            {
                ExLangEmptyValuesAsZeros = ExLangEmptyValuesAsZeros
            };
            // Constants are defined before any content is processed, so every expression in
            // content, conditions and the file name is evaluated in the same environment.
            PerformPrecalculation(exporterContext, _metaInfo.ObjectModelRoot.Precalculation, source);

            // по всему источнику пройтись см. метод ProcessContent
            CreateProcessingInstructions(_metaInfo.ObjectModelRoot.ProcessingInstructions, newDocument);
            // Content starts at the source root, and the document itself is the base target node.
            // Top-level relative target paths are therefore created directly under the document.
            ProcessContent(exporterContext, newDocument, source, _metaInfo.ObjectModelRoot.Content, DataPath.RootPath, newDocument);
            // The file name is computed after content processing, so it sees any environment
            // values that remain after processing, not only the precalculated constants.
            filename = GenerageFileName(exporterContext, _metaInfo.ObjectModelRoot.FileName, source);
            // PrependChild puts the declaration before the processing instructions already
            // appended, keeping it the first node. Its encoding label is the WebName of the chosen
            // encoding, e.g. "utf-8" for UTF-8.
            if (createXmlDeclaration)
                newDocument.PrependChild(newDocument.CreateXmlDeclaration("1.0", targetEncoding.WebName, string.Empty));

            // Attributes can only be added when content produced a root element. An empty export
            // gets neither a schema attribute nor namespace attributes.
            if (schemaLocation != null && newDocument.DocumentElement != null)
            {
                var schemaLocationAttribute = newDocument.CreateAttribute("xsi", "noNamespaceSchemaLocation",
                    "http://www.w3.org/2001/XMLSchema-instance");
                schemaLocationAttribute.Value = schemaLocation;
                newDocument.DocumentElement.Attributes.Append(schemaLocationAttribute);
            }

            if (namespaces.Count > 0 && newDocument.DocumentElement != null)
                foreach (var pair in namespaces)
                {
                    XmlAttribute xmlnsAttributeToAppend;
                    // An empty prefix marks the default namespace and becomes a plain xmlns
                    // attribute. Any other prefix becomes "xmlns:prefix".
                    if (string.IsNullOrEmpty(pair.Key))
                    {
                        xmlnsAttributeToAppend = newDocument.CreateAttribute("xmlns");
                        xmlnsAttributeToAppend.Value = pair.Value;
                    }
                    else
                    {
                        xmlnsAttributeToAppend = newDocument.CreateAttribute($"xmlns:{pair.Key}");
                        xmlnsAttributeToAppend.Value = pair.Value;
                    }
                    newDocument.DocumentElement.Attributes.Append(xmlnsAttributeToAppend);
                }

            // Cleanup runs after the root attributes are added, so a root that received schema or
            // namespace attributes is never removed as empty.
            if (newDocument.DocumentElement != null)
                CleanTargetDocumentNodeRecursively(newDocument.DocumentElement);

            // WriteContentTo writes the document's children, meaning the declaration, processing
            // instructions and root, through a writer bound to the target encoding.
            using (var output = new XmlTextWriter(targetStream, targetEncoding))
            {
                if (ShouldFormatOutputDocument)
                    output.Formatting = Formatting.Indented;
                newDocument.WriteContentTo(output);
                output.Flush();
            }
        }

        /// <summary>
        /// Default used when metadata does not specify CreateXmlDeclaration. Subclasses can change
        /// it.
        /// </summary>
        protected virtual bool ShouldCreateXmlDeclaration => true;

        protected virtual XmlDocument BuildInitialXmlDocument() => new XmlDocument();

        /// <summary>
        /// Writes status tips as a new package under "Файл/Пакет" in the target. Each tip becomes
        /// an indexed record holding its text, and the optional title goes into "Титул". A fresh
        /// context is used and precalculated constants are not defined on this path.
        /// </summary>
        public override void ExportStatusTips(XmlRepresentation source, EditableXmlRepresentation target)
        {
            Prepare(source.TemplateHandle);

            var exporterContext = new TransformationContext(GetExpressionFactory())
            {
                ExLangEmptyValuesAsZeros = ExLangEmptyValuesAsZeros
            };
            var statusTipPath = _metaInfo.ObjectModelRoot.StatusTips;
            // Without a StatusTips section nothing is written, not even an empty package group.
            if (statusTipPath == null)
                return;

            // The returned index identifies the new package. With an index of 0, records are
            // written to "Файл/Пакет/[0]/Запись/[m]/Значение".
            var packageIndex = target.AppendEmptyIndexedGroup(DataPath.Parse(StatusTipGroupName));
            
            if (statusTipPath.Title != null)
            {
                var titleText = statusTipPath.Title;
                // The title is evaluated only when it contains an expression, at the source root.
                // Otherwise the literal text is stored.
                if (exporterContext.ExpressionEvaluationNeeded(titleText))
                    titleText = exporterContext.EvaluateExpressions(source, titleText, DataPath.RootPath);

                target.SetDataValue(
                    DataPath.Parse(StatusTipGroupName + "/[" + packageIndex + "]/Титул"),
                    titleText
                );
            }

            var itemString = StatusTipGroupName + "/[" + packageIndex + "]/Запись";
            var itemPath = DataPath.Parse(itemString);
            foreach (var item in statusTipPath.StatusTip)
            {
                // A record group is appended for every tip before its condition is checked. A tip
                // that fails IfTrue or yields empty text still leaves an empty record.
                var recordIndex = target.AppendEmptyIndexedGroup(itemPath);

                var recordFieldString =
                    StatusTipGroupName +
                    "/[" + packageIndex +
                    "]/Запись/[" + recordIndex +
                    "]/Значение";

                // A tip without a condition is always considered. Otherwise IfTrue must yield the
                // string "true", ignoring case.
                if ((item.IfTrue == null)
                    || IfTrue(exporterContext, source, DataPath.RootPath, item.IfTrue)
                   )
                {
                    string itemText = null;

                    if (item.Item is TargetNodeSourceNode sourceNode)
                    {
                        // The DataRef is parsed without combining it with a base path, so it is
                        // resolved as written. When the source has no value, the default text,
                        // evaluated if it holds an expression, replaces it.
                        itemText = source.GetValue(DataPath.Parse(sourceNode.DataRef));
                        if ((itemText == null)
                            && (item.DefaultValue != null))
                        {
                            itemText = item.DefaultValue;
                            if (exporterContext.ExpressionEvaluationNeeded(itemText))
                                itemText = exporterContext.EvaluateExpressions(source, itemText, DataPath.RootPath);
                        }
                    }
                    else if (item.Item is string solidItem)
                    {
                        itemText = solidItem;
                        if (exporterContext.ExpressionEvaluationNeeded(itemText))
                            itemText = exporterContext.EvaluateExpressions(source, itemText, DataPath.RootPath);
                    }

                    // Null or empty text leaves the record's Значение unset.
                    if (!string.IsNullOrEmpty(itemText))
                        target.SetDataValue(DataPath.Parse(recordFieldString), itemText);
                }
            }
        }

        /// <summary>
        /// Removes, bottom-up, each element that has neither child nodes nor attributes, and
        /// returns true when the given element itself was removed. Text counts as a child node, so
        /// an element with InnerText survives. An element whose only children were empty elements
        /// becomes empty and is removed too.
        /// </summary>
        private bool CleanTargetDocumentNodeRecursively(XmlElement targetDocumentElement)
        {
            var childNodes = targetDocumentElement.ChildNodes;
            // ChildNodes is a live list. When a child removes itself, the loop steps the index
            // back so the next sibling, which slid into that position, is not skipped.
            for (var i = 0; i <childNodes.Count; i++)
            {
                var childNode = childNodes[i];
                if (childNode != null && childNode.NodeType == XmlNodeType.Element)
                {
                    var deleted = CleanTargetDocumentNodeRecursively((XmlElement)childNode);
                    if (deleted)
                        i--;
                }
            }
            if (targetDocumentElement.ChildNodes.Count == 0
                && targetDocumentElement.Attributes.Count == 0)
            {
                // The root's parent is the document itself, so an entirely empty root is removed
                // as well.
                targetDocumentElement.ParentNode.RemoveChild(targetDocumentElement);
                return true;
            }
            return false;
        }

        private void PerformPrecalculation(TransformationContext exporterContext, Precalculation precalculation,
            XmlRepresentation source)
        {
            // Either a missing section or a section without constants means nothing is defined.
            if (precalculation == null || precalculation.DefineConstant == null)
                return;

            foreach (var defcons in precalculation.DefineConstant)
            {
                // Constants are stored under their name with an "@" prefix. A constant named
                // FILE_NAME becomes "@FILE_NAME", which is how expressions refer to it. They are
                // set in declaration order, and a repeated name overwrites the earlier value.
                var name = "@" + defcons.Name;
                var value = defcons.Value;
                if (exporterContext.ExpressionEvaluationNeeded(value))
                    value = exporterContext.EvaluateExpressions(source, value);
                exporterContext.Environment.SetValue(name, value);
            }
        }

        private void CreateProcessingInstructions(ProcessingInstructions instructions, XmlDocument targetDocument)
        {
            if (instructions == null)
                return;

            foreach (var instruction in instructions.ProcessingInstruction)
            {
                // Instructions are appended to the document before any content, so in the output
                // they appear before the root element and after the declaration.
                var processingInstruction = targetDocument.CreateProcessingInstruction(instruction.Name, instruction.Value);
                targetDocument.AppendChild(processingInstruction);
            }
        }

        // передается накопитель данных
        private string GenerageFileName(TransformationContext exporterContext, string fileNameDefinition,
            XmlRepresentation source)
        {
            // в строке может быть выражение
            // fileNameDefinition это имя файла 
            // &quot;AK&quot;  или имя файла в виде выражения @FILE_NAME_T4   
            // вычислить имя файла
            string result = fileNameDefinition;
            // A definition is either a literal name or an expression such as one referring to an
            // "@" constant. Only the latter is evaluated, without a base path.
            if
                (exporterContext.ExpressionEvaluationNeeded(fileNameDefinition))
                result = exporterContext.EvaluateExpressions(source, fileNameDefinition);
            else
            {
                result = fileNameDefinition;
            }
            return result;
        }

        #region Приватные вспомогательные методы

        /// <summary>
        /// Dispatches each content item by its runtime type to the matching handler, with the same
        /// source base path and target node. Items of any other type are ignored, and a null
        /// content or item list does nothing.
        /// </summary>
        private void ProcessContent(TransformationContext exporterContext, XmlDocument targetDocument, XmlRepresentation xmlRepresentation,
            Content content,
            DataPath baseSourcePath, XmlNode baseTargetNode)
        {
            if (content == null || content.Items == null)
                return;

            foreach (var outputItem in content.Items)
            {
                if (outputItem is TargetNode)
                {
                    ProcessTargetNode(exporterContext, targetDocument, xmlRepresentation, (TargetNode) outputItem,
                        baseSourcePath, baseTargetNode);
                }
                else if (outputItem is TargetArray)
                {
                    ProcessTargetArray(exporterContext, targetDocument, xmlRepresentation,
                        (TargetArray) outputItem, baseSourcePath, baseTargetNode);
                }
                else if (outputItem is Switch) 
                    ProcessSwitch(exporterContext, targetDocument, xmlRepresentation, (Switch)outputItem, baseSourcePath,
                        baseTargetNode);
            }
        }


        /// <summary>
        /// Repeats the array's content once for each child of a source group, creating a new target
        /// element per child. Nested content is resolved against that child's indexed path.
        /// </summary>
        private void ProcessTargetArray(TransformationContext exporterContext, XmlDocument targetDocument, XmlRepresentation xmlRepresentation,
            TargetArray targetArray, DataPath baseSourcePath, XmlNode baseTargetNode)
        {
            // определить, с чем имеем дело
            var sourceGroup = targetArray.SourceGroup;// может содержать выражение @BASECONTENT/....

            // по определению path является группой в источнике данных, но может содержать и выражение
            if (exporterContext.ExpressionEvaluationNeeded(sourceGroup))
                sourceGroup =
                    exporterContext.EvaluateExpressions(xmlRepresentation, sourceGroup, baseSourcePath);

            // если path относителен - рассчитать путь как полный, 
            // для этого к текущему  пути добавляется сформированный выше относительный путь
            var sourcePath = DataPath.Parse(sourceGroup);
            // A relative group path is appended to the current source path, so nested arrays walk
            // deeper into the source.
            if (sourcePath.Relative)
                sourcePath = baseSourcePath.Combine((RelativeDataPath)sourcePath);
            // элементов в группе

            var childRepetitionName = IdentificationUtil.DataToIdentifier(targetArray.SourceGroup) + "_path";
            var childRepetitionIndexName = IdentificationUtil.DataToIdentifier(targetArray.SourceGroup) + "_index";
            
            // With a count of 3, the children at indexes 0, 1 and 2 are processed. A count of 0
            // creates no target elements.
            var count = xmlRepresentation.GetChildCount(sourcePath);
            for (var i = 0; i < count; i++)
            {
                // определить путь к элементам группы в источнике
                var childPath = sourcePath.Combine(DataPath.CreateIndexedPath(i));
                exporterContext.Environment.SetValue(childRepetitionName, childPath.PathAsString);
                exporterContext.Environment.SetValue(childRepetitionIndexName, i.ToString());

                // создать XML-элемент (или группу элементов, но без текста) в выходном документе
                var newElementInTarget = CreateNewElement(targetDocument, baseTargetNode,
                    DataPath.Parse(targetArray.TargetPath));

                // обработать каждый элемент, вложенный в TargetArray
                ProcessContent(exporterContext, targetDocument, xmlRepresentation,
                    targetArray.Content, childPath, newElementInTarget);
            }
            // The loop variables are removed after the last child, so expressions outside the
            // array cannot see them. Both are unset even when the loop did not run.
            exporterContext.Environment.UnsetValue(childRepetitionName);
            exporterContext.Environment.UnsetValue(childRepetitionIndexName);
        }

        /// <summary>
        /// Produces one value for a target node and writes it as an element, root text or
        /// attribute, optionally split into several elements. The value comes from a source path or
        /// from literal or expression text. A node whose condition is not "true" is skipped
        /// entirely.
        /// </summary>
        private void ProcessTargetNode(TransformationContext exporterContext, 
            XmlDocument targetDocument, XmlRepresentation source,
            TargetNode targetNode, DataPath baseSourcePath, XmlNode baseTargetNode)
        {
            // обработать узел рекурсивно
            if (targetNode.IfTrue != null)
            {
                if (!IfTrue(exporterContext, source, baseSourcePath, targetNode.IfTrue))
                    return;
            }

            string data = null;
            // найти значение в источнике или получить фиксированную строку или преобразовать выражение
            if (targetNode.Item is TargetNodeSourceNode)
            {
                var sourceNode = (TargetNodeSourceNode) targetNode.Item;
                // A relative DataRef is resolved against the current source path. Inside an array
                // this is the current child, e.g. a group path with index [2].
                var dataRef = DataPath.Parse(sourceNode.DataRef);
                if (dataRef.Relative)
                    dataRef = baseSourcePath.Combine((RelativeDataPath)dataRef);
                // установить значение
                data = source.GetValue(dataRef);
                // The default is used only when the source has no value at all. An empty string
                // from the source is kept and then judged by ShouldIgnoreEmptyValues.
                if (data == null && targetNode.DefaultValue != null)
                {
                    data = targetNode.DefaultValue;
                    if (exporterContext.ExpressionEvaluationNeeded(data))
                        data = exporterContext.EvaluateExpressions(source, data, baseSourcePath);
                }
            }

            else if (targetNode.Item is string)
            {
                data = (string) targetNode.Item;
                if (exporterContext.ExpressionEvaluationNeeded(data))
                    data = exporterContext.EvaluateExpressions(source, data, baseSourcePath);
            }

            // With ShouldIgnoreEmptyValues false, "" is written, producing an empty element that
            // cleanup keeps because the empty text still counts as a child node.
            var hasValueToWrite = ShouldIgnoreEmptyValues
                ? !string.IsNullOrEmpty(data)
                : data != null;
            if (hasValueToWrite)
            {
                // выставить регистр букв
                if (!targetNode.IgnoreCaseCasting)
                    switch (_metaInfo.ObjectModelRoot.OutputCasing)
                    {
                        // Casing uses the current culture through String.ToUpper and ToLower.
                        // Casing values other than Upper and Lower leave the text unchanged.
                        case OutputCasing.Upper: data = data.ToUpper(); break;
                        case OutputCasing.Lower: data = data.ToLower(); break;
                    }


                // получить путь нового элемента в выходном файле
                var targetPath = targetNode.TargetPath;

                // Without a postfix, one node is written. Element kind always creates a new
                // element, so repeated nodes with the same path become siblings.
                if (string.IsNullOrWhiteSpace(targetNode.MultipleTargetPostfix))
                {
                    if (targetNode.Kind == TargetNodeKind.Element)
                    {
                        // и создать XML-элемент
                        var newNodeInTarget = CreateNewElement(targetDocument, baseTargetNode,
                            DataPath.Parse(targetPath));
                        // и установить заначение для него
                        newNodeInTarget.InnerText = data;
                    }
                    else if (targetNode.Kind == TargetNodeKind.RootText)
                    {
                        // RootText writes the value as the text of the current base node,
                        // replacing whatever content it had.
                        baseTargetNode.InnerText = data;
                    }
                    else
                    {
                        // Any other kind is treated as an attribute. The attribute goes onto the
                        // element addressed by the path below the base node.
                        var newNodeInTarget = GetOrCreateAttribute(targetDocument, baseTargetNode,
                            DataPath.Parse(targetPath));
                        // и установить заначение для него
                        newNodeInTarget.Value = data;
                    }
                }
                else
                {
                    // создать основной узел
                    var mainTargetNode = GetOrCreateElement(targetDocument, baseTargetNode,
                        DataPath.Parse(targetPath));

                    var postfix = targetNode.MultipleTargetPostfix;
                    // The postfix is trimmed of slashes and split. "/Item/Code/" gives ["Item",
                    // "Code"].
                    var postFixNodesString = postfix.Trim('/').Split('/');

                    // Values are separated by semicolons and empty pieces are kept. "a;b" gives
                    // two values, and "a;;b" gives three, the middle one empty.
                    var splittedValues = data.Split(new [] { ";" }, StringSplitOptions.None);
                    foreach (var splittedValue in splittedValues)
                    {
                        var firstNewNode = CreateNewElement(targetDocument, mainTargetNode,
                            DataPath.Parse(postFixNodesString[0]));

                        // With a one-part postfix such as "Item", each value is the text of a new
                        // Item element. With ["Item", "Code"], each value goes into Code under a
                        // new Item, either as an element or, for attribute kind, as an attribute.
                        if (postFixNodesString.Length == 1)
                        {
                            firstNewNode.InnerText = splittedValue;
                        }
                        else
                        {
                            var secondNode = new StringBuilder();
                            for (var i = 1; i < postFixNodesString.Length; i++)
                                secondNode.Append($"{postFixNodesString[i]}/");

                            secondNode.ToString().Trim('/');

                            if (targetNode.Kind == TargetNodeKind.Element
                                || targetNode.Kind == TargetNodeKind.RootText)
                            {
                                var finalNewNode = CreateNewElement(targetDocument, firstNewNode,
                                    DataPath.Parse(secondNode.ToString()));
                                finalNewNode.InnerText = splittedValue;
                            }
                            else
                            {
                                var finalAttribute = GetOrCreateAttribute(targetDocument, firstNewNode,
                                    DataPath.Parse(secondNode.ToString()));
                                // и установить заначение для него
                                finalAttribute.Value = splittedValue;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Runs the content of the first mode whose test is non-empty and evaluates to "true", then
        /// stops. Default runs only when no mode matched, and modes with an empty test never match.
        /// </summary>
        private void ProcessSwitch(TransformationContext exporterContext, XmlDocument targetDocument, XmlRepresentation xmlRepresentation,
            Switch theSwitch, DataPath baseSourcePath, XmlNode baseTargetNode)
        {
            if (theSwitch.Mode != null)
            {
                foreach (var mode in theSwitch.Mode)
                {
                    if (!string.IsNullOrEmpty(mode.Test) 
                        && IfTrue(exporterContext, xmlRepresentation, baseSourcePath, mode.Test))
                    {
                        ProcessContent(exporterContext, targetDocument, xmlRepresentation,
                            mode, baseSourcePath, baseTargetNode);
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
        /// Создает в выходном документе элемент, соответствующий указанному пути
        /// и всем его предыдущим элементам.
        /// Если элементы, соответствующие предыдущим компонентам пути уже существуют, 
        /// то они используются повторно
        /// </summary>
        /// <param name="xmlDocument">Выходной документ</param>
        /// <param name="baseTargetNode"></param>
        /// <param name="path">Путь к новому узлу</param>
        /// <returns></returns>
        private static XmlNode CreateNewElement(XmlDocument xmlDocument, XmlNode baseTargetNode,
            DataPath path)
        {
            // относительный путь отсчитывается от базового узла, полный - от корня документа


            var currentNode 
                = (baseTargetNode == null) 
                    ? xmlDocument 
                    : (path.Relative) ? baseTargetNode : xmlDocument;


            // выбрать или создать промежуточные узлы
            for (var i = 0; i < path.PathComponents.Length - 1; i++)
            {
                // поиск компонента под названием pathComponents[i]
                var nodeName = path.PathComponents[i];
                // Intermediate components are reused when an element of that name already exists
                // under the current node, so only the last component always creates a new element.
                currentNode = GetOrCreateElement(xmlDocument, currentNode, nodeName);
            }

            // добавить последний узел, название для него есть в path
            var createdNode = xmlDocument.CreateElement(path.LastPathComponent);
            // Because the last element is always new, calling this twice with "A/B" on the same
            // base yields one A with two B children.
            currentNode.AppendChild(createdNode);
            return createdNode;
        }

        private static XmlNode GetOrCreateAttribute(XmlDocument xmlDocument, XmlNode baseTargetNode,
            DataPath path)
        {
            // путь отсчитывается от базового узла, а при его отсутствии - от корня документа
            var currentNode = baseTargetNode ?? xmlDocument;

            // выбрать или создать промежуточные узлы
            for (var i = 0; i < path.PathComponents.Length - 1; i++)
            {
                // поиск компонента под названием pathComponents[i]
                var nodeName = path.PathComponents[i];
                currentNode = GetOrCreateElement(xmlDocument, currentNode, nodeName);
            }
            // The attribute is created with an empty namespace. When appended, it replaces any
            // attribute of the same name already on the element.
            var createdNode = xmlDocument.CreateAttribute(path.LastPathComponent, "");
            currentNode.Attributes.Append(createdNode);
            return createdNode;
        }

        /// <summary>
        /// Walks every component of the path, including the last, reusing existing elements. It
        /// returns the deepest element, creating only those that are missing.
        /// </summary>
        private static XmlNode GetOrCreateElement(XmlDocument xmlDocument, XmlNode baseTargetNode,
            DataPath path)
        {
            var currentNode = baseTargetNode ?? xmlDocument;

            // выбрать или создать промежуточные узлы
            foreach (var component in path.PathComponents)
            {
                currentNode = GetOrCreateElement(xmlDocument, currentNode, component);
            }

            return currentNode;
        }

        private static XmlNode GetOrCreateElement(XmlDocument xmlDocument, XmlNode parentNode, string elementName)
        {
            // SelectSingleNode treats the name as an XPath expression relative to the parent, so
            // the first child element with that name is reused.
            var createdNode = parentNode.SelectSingleNode(elementName);
            if (createdNode == null)
            {
                createdNode = xmlDocument.CreateElement(elementName);
                parentNode.AppendChild(createdNode);
            }

            return createdNode;
        }

        private bool IfTrue(TransformationContext exporterContext, XmlRepresentation source,
            DataPath baseSourcePath, string condition)
        {
            // The condition is evaluated only when it contains an expression. A literal condition
            // is compared as written.
            var conditionResult = exporterContext.ExpressionEvaluationNeeded(condition)
                ? exporterContext.EvaluateExpressions(source, condition, baseSourcePath)
                : condition;

            // Only the text "true", compared case-insensitively, counts as true. "True" passes,
            // while "1", "yes", null or an empty result are false.
            return !string.IsNullOrEmpty(conditionResult)
                && conditionResult.ToLower().Equals("true");
        }
        #endregion
    }
}
