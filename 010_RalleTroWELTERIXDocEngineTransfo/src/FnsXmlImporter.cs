/*
 * Supplies the XML-specific steps of TreeImporterBase for XmlDocument input: loading the file,
 * choosing the root, and resolving each rule's Pattern or path as an XPath against the current
 * source node. A single value is the InnerText of the first match, and arrays are the node
 * sequences from SelectNodes. Array selectors that contain expressions are expanded against the
 * target representation before they are run.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using RalleTro.WELTERIX.DocEngine.Transformation.FnsXml.MetaInfo.ObjectModel.Import;

namespace RalleTro.WELTERIX.DocEngine.Transformation.FnsXml
{
    /// <summary>
    /// Импортер данных из ФНС XML во внутренний формат: правила шаблона выбирают узлы входного
    /// документа выражениями XPath.
    /// </summary>
    public class FnsXmlImporter : TreeImporterBase<XmlDocument, XmlNode>
    {
        public FnsXmlImporter(string templateHandle, Stream source, string sourceFileName)
            : base(templateHandle, source, sourceFileName)
        {
        }

        public FnsXmlImporter(string templateHandle, TextImporterOptions options, Stream source, string sourceFileName)
            : base(templateHandle, options, source, sourceFileName)
        {
        }

        protected override string ImportMetaInfoTypeHandle { get { return "fnsxml-import"; } }
        protected override string ThroughImportMetaInfoTypeHandle { get { return "fnsxml-through-import"; } }

        /// <summary>
        /// The encoding comes from the file's XML declaration; a file that is not XML is invalid
        /// input.
        /// </summary>
        protected override XmlDocument InitDocument(TransformationProtocol importProtocol)
        {
            // With XmlResolver set to null, external DTDs and entities are not fetched while the
            // source loads.
            var document = new XmlDocument { XmlResolver = null };
            try
            {
                document.Load(Source);
            }
            catch (XmlException exception)
            {
                // Only XmlException is converted. The parser's message is appended to the file
                // name, and any other exception from Load passes through unchanged.
                throw new InvalidInputDataException(string.Format("Файл {0} не является документом XML: {1}", SourceFileName, exception.Message));
            }
            return document;
        }

        protected override XmlNode GetRootNode(XmlDocument document)
        {
            // The document node itself is the root, so XPaths evaluated against it see the whole
            // file.
            return document;
        }

        protected override string GetSourceNodeValue(TransformationContext importerContext, EditableXmlRepresentation target, SourceNode sourceNode, XmlNode baseSourceNode, DataPath baseTargetPath)
        {
            return GetValueByXpath(baseSourceNode, sourceNode.Pattern);
        }

        protected override string GetValueByXpath(XmlNode source, string xpath)
        {
            XmlNode node = source.SelectSingleNode(xpath);
            // A missing node gives null rather than an empty string. For an element, InnerText
            // joins all descendant text, so <A><B>1</B><C>2</C></A> gives "12".
            return node == null ? null : node.InnerText;
        }

        /// <summary>
        /// The import model's GeneratedArray carries no rule, so nothing is generated.
        /// </summary>
        protected override void ProcessGeneratedArray(TransformationContext importerContext, EditableXmlRepresentation target, XmlNode source, GeneratedArray generatedArray, XmlNode baseSourceNode, DataPath baseTargetPath)
        {
        }

        protected override IEnumerable<XmlNode> GetSourceArrayNodesByXPath(XmlNode initialXmlNode, string xPathAsString, TransformationContext importerContext, EditableXmlRepresentation target, DataPath baseTargetPath)
        {
            // Expressions are evaluated first, using the target built so far and the base target
            // path. This lets an array selector depend on values that were already imported.
            if (importerContext.ExpressionEvaluationNeeded(xPathAsString))
            {
                xPathAsString = importerContext.EvaluateExpressions(target, xPathAsString, baseTargetPath);
            }
            // SelectNodes returns matches in document order. Cast wraps the non-generic
            // XmlNodeList as a typed sequence.
            return initialXmlNode.SelectNodes(xPathAsString).Cast<XmlNode>();
        }

        protected override XmlNode GetNode(XmlNode initialXmlNode, DataPath path)
        {
            // The path's string form is used as the XPath, so an absolute DataPath such as "/A/B"
            // starts at the document root and a relative one starts at initialXmlNode.
            return initialXmlNode.SelectSingleNode(path.PathAsString);
        }

        protected override IEnumerable<XmlNode> GetMultipleChildNodes(XmlNode baseArraySourceNode, string nodesPath)
        {
            // Unlike the array selector above, nodesPath is used as given, with no expression
            // evaluation.
            return baseArraySourceNode.SelectNodes(nodesPath).Cast<XmlNode>();
        }
    }
}
