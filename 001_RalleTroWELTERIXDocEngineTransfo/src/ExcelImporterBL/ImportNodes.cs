/*
 * Imports an Excel workbook into an editable XML representation by walking an import descriptor as
 * a tree of importer objects. ImportDocument is the root and owns the reader, pages manager,
 * representation, expression context and row limit. Other nodes reach these through ImportNode's
 * virtual getters, which forward to the parent until an ancestor overrides them. ImportPage binds
 * a descriptor page to the next matching sheet and holds the row shift for relative addresses.
 * ImportDynamicSection repeats its content once per group of sheets under a group-scoped pages
 * manager, and ImportArrayElements adds array elements, rewriting source paths per iteration.
 */
using System;
using System.Text.RegularExpressions;
using System.Xml;
using RalleTro.WELTERIX.DocEngine.ExLang;
using RalleTro.WELTERIX.DocEngine.Transformation.Excel.ExcelImporterBL.ExcelDataManager;

namespace RalleTro.WELTERIX.DocEngine.Transformation.Excel.ExcelImporterBL
{
    /// <summary>
    /// Base of the importer tree. Each node keeps its parent, its descriptor element and the
    /// representation path it writes under; the getters below find shared state by walking up to
    /// the nearest override.
    /// </summary>
    internal abstract class ImportNode
    {
        private ImportNode _parent;
        private XmlNode _importDescriptorNode;
        private DataPath _currentRepresentationLocation;

        public abstract void Import();


        /// <summary>
        /// Leaves every field null.
        /// </summary>
        public ImportNode()
        {
        }

        public ImportNode(DataPath currentRepresentationLocation, XmlNode importDescriptorNode, ImportNode parent)
        {
            _parent = parent;
            _importDescriptorNode = importDescriptorNode;
            _currentRepresentationLocation = currentRepresentationLocation;
        }

        public DataPath GetCurrentRepresentationLocation()
        {
            return _currentRepresentationLocation;
        }

        /// <summary>
        /// Only ImportPage returns its own sheet, and ImportDocument does not override this, so it
        /// resolves only when an ImportPage is among the ancestors.
        /// </summary>
        public virtual Object GetCurrentPage()
        {
            return _parent.GetCurrentPage();
        }

        protected XmlNode GetImportDescriptorNode()
        {
            return _importDescriptorNode;
        }

        protected ImportNode GetParent()
        {
            return _parent;
        }

        /// <summary>
        /// Reads the TargetPath attribute of this node's descriptor element; callers combine it
        /// with the current location.
        /// </summary>
        public DataPath GetRelatedTargetPath()
        {
            return DataPath.Parse(_importDescriptorNode.Attributes["TargetPath"].Value, false);
        }

        public virtual EditableXmlRepresentation GetRepresentation()
        {
            return GetParent().GetRepresentation();
        }

        public virtual ExcelPagesManager GetPagesManager()
        {
            return GetParent().GetPagesManager();
        }

        public virtual IExcelReader GetExcelReader()
        {
            return GetParent().GetExcelReader();
        }

        public virtual TransformationContext GetTransformationContext()
        {
            return GetParent().GetTransformationContext();
        }

        public virtual int? MaxRowCountAllowed
        {
            get { return GetParent().MaxRowCountAllowed; }
        }

        /// <summary>
        /// Like GetCurrentPage, this is answered by the nearest ImportPage ancestor, so each page
        /// has its own shift.
        /// </summary>
        public virtual int GetParallax()
        {
            return GetParent().GetParallax();
        }

        /// <summary>
        /// Lets array elements push a shift up to the enclosing page, affecting reads made on that
        /// page after this call.
        /// </summary>
        public virtual void IncreaseParallax(int delta)
        {
            GetParent().IncreaseParallax(delta);
        }
    }


// Active object
    abstract internal class ImportArray : ImportNode
    {
        public ImportArray(DataPath currentRepresentationLocation, XmlNode importDescriptorNode, ImportNode parent)
            : base(currentRepresentationLocation, importDescriptorNode, parent)
        {
        }

        /// <summary>
        /// Gives the path to the next free element of the target array: the current location plus
        /// TargetPath plus "[n]", where n is the present child count. With two existing children,
        /// the new element is "[2]".
        /// </summary>
        protected DataPath GetNewDynamicSectionPath()
        {
            var pathToTargetArray = GetCurrentRepresentationLocation().Combine(GetRelatedTargetPath());
            int numberOfChilds = GetRepresentation().GetChildCount(pathToTargetArray);
            return pathToTargetArray.Combine(DataPath.Parse("[" + numberOfChilds + "]"));
        }

        /// <summary>
        /// Children receive this node as parent, so they inherit its getters. The name checks are
        /// independent, and elements with other names are ignored.
        /// </summary>
        protected void ImportContents(DataPath representationToWrite, XmlNode customImportDescriptorNode,
                                      string xPathToContent)
        {
            foreach (XmlNode node in customImportDescriptorNode.SelectNodes(xPathToContent))
            {
                if (node.Name.Equals("TargetNode"))
                {
                    ImportStaticNode staticNodeImporter = new ImportStaticNode(representationToWrite, node, this);
                    staticNodeImporter.Import();
                }

                if (node.Name.Equals("ArrayElements"))
                {
                    ImportArrayElements arrayElementsImporter = new ImportArrayElements(representationToWrite, node, this);
                    arrayElementsImporter.Import();
                }

                if (node.Name.Equals("TargetArray"))
                {
                    ImportDynamicSection groupImporter = new ImportDynamicSection(representationToWrite, node, this);
                    groupImporter.Import();
                }
                if (node.Name.Equals("Switch"))
                {
                    bool modeFound = false;
                    foreach (XmlNode item in node)
                    {
                        if (item.Name.Equals("Mode"))
                        {
                            bool modeMatches;
                            // Each Mode's Test is evaluated at representationToWrite; only text
                            // that parses as a boolean counts, and the first Mode giving true
                            // wins. Default runs only when no Mode matched.
                            if (bool.TryParse(GetTransformationContext().EvaluateExpressions(GetRepresentation(), item.Attributes["Test"].Value, representationToWrite), out modeMatches))
                            {
                                if (modeMatches)
                                {
                                    ImportContents(representationToWrite, item, "./*");
                                    modeFound = true;
                                    break;
                                }
                            }
                        }
                    }
                    if ((node.SelectSingleNode("./Default") != null) && (!modeFound))
                    {
                        ImportContents(representationToWrite, node.SelectSingleNode("./Default"), "./*");
                    }
                }
            }
        }
    }


    internal class ImportArrayElements : ImportArray
    {
        public ImportArrayElements(DataPath currentRepresentationLocation, XmlNode importDescriptorNode, ImportNode parent)
            : base(currentRepresentationLocation, importDescriptorNode, parent)
        {
        }

        #region " Формирование пути в исходных данных при перездаче диапазонов параметром "

        /// <summary>
        /// Matches a placeholder in a source path: parentheses holding '*' with at most three
        /// characters on either side, such as "(*)" or "(*+1)".
        /// </summary>
        static Regex regexp = new Regex("\\(.{0,3}\\*.{0,3}\\)");

        #endregion

        public override void Import()
        {
            foreach (XmlNode node in GetImportDescriptorNode().SelectNodes("./ArrayElement"))
            {
                // A Condition that does not evaluate to a boolean skips the element just as false
                // does.
                if (!(node.Attributes["Condition"] == null))
                {
                    bool conditionMet;
                    if ((!bool.TryParse(GetTransformationContext().EvaluateExpressions(GetRepresentation(), node.Attributes["Condition"].Value, GetCurrentRepresentationLocation()), out conditionMet) ||
                         conditionMet == false))
                    {
                        continue;
                    }
                }
                // Without StartPos, the element's content is imported once into a new array
                // element.
                if (node.Attributes["StartPos"] == null)
                {
                    ImportContents(GetNewDynamicSectionPath(), node, "./*");
                }
                else
                {
                    int iterationCountStart = Int32.Parse(node.Attributes["StartPos"].Value);
                    // Step is required once StartPos is present. Quantity caps the passes and
                    // defaults to 1000000, so without a StopCondition the loop runs that many
                    // times.
                    int iterationStep = Int32.Parse(node.Attributes["Step"].Value);
                    int iterationCountMax = node.Attributes["Quantity"] != null
                                                ? Int32.Parse(node.Attributes["Quantity"].Value)
                                                : 1000000;

                    bool stopByCondition = false;
                    string stopConditionValue = "";
                    if (node.Attributes["StopCondition"] != null)
                    {
                        stopConditionValue = node.Attributes["StopCondition"].Value;
                        stopByCondition = true;
                    }

                    bool increaseParallax = false;
                    if (node.Attributes["ParallaxDepends"] != null &&
                        node.Attributes["ParallaxDepends"].Value == "true")
                    {
                        increaseParallax = true;
                    }

                    // Запомним старые значения относительных привязок
                    var oldSources = new System.Collections.Generic.List<string>();
                    // SourcePath attributes of Source elements inside the element's children,
                    // except children named ArrayElements, are rewritten in the descriptor itself
                    // on each pass. Their originals are saved here and matched back by position,
                    // which depends on SelectNodes returning the same nodes in the same order each
                    // time.
                    foreach (XmlNode source in node.SelectNodes("./*[name() != 'ArrayElements']//Source"))
                    {
                        oldSources.Add(source.Attributes["SourcePath"].Value);
                    }

                    // Инкремент параллакса в отностиельных привязках
                    int increaseValue = 0;
                    for (int i = 0; i < iterationCountMax; i++)
                    {
                        // Для каждой итерации заменим пути в привязках заменая паттерны вида (*)
                        int preservedOrder = 0;
                        // Осуществляется проход по всем привязкам дочерних узлов, терпящих привязку
                        foreach (XmlNode source in node.SelectNodes("./*[name() != 'ArrayElements']//Source"))
                        {
                            // Получаем паттерны внутри скобок (см выше) по значению привязки
                            var placeholders = regexp.Matches(oldSources[preservedOrder]);
                            var newSourcePath = oldSources[preservedOrder];
                            // Просматриваем все найденные паттерны
                            for (var starPos = 0; starPos < placeholders.Count; starPos++)
                            {
                                // Заменяем все структуры вида (*) - заданные вручную или ранее вычисленные выражения - на то, что получилось у нас (на значение выражения )
                                // Вычисление выражения

                                // По идее нам не нужны представление и положение, так как преобразование идет только над литералами, не содержащими в себе выражений
                                var placeholderValue = GetTransformationContext().EvaluateExpressions(XmlRepresentation.CreateEmpty(), "${{ " + placeholders[starPos].ToString().Replace("*", iterationCountStart.ToString()) + " }}", DataPath.RootPath);


                                // Replacing only the first remaining match each time walks the
                                // placeholders left to right in step with starPos.
                                newSourcePath = regexp.Replace(newSourcePath, placeholderValue, 1);
                            }
                            source.Attributes["SourcePath"].Value = newSourcePath;
                            preservedOrder += 1;
                        }
                        // Each pass writes into a new element at the current end of the target
                        // array.
                        ImportContents(
                            GetNewDynamicSectionPath(), node, "./*");
                        iterationCountStart += iterationStep;
                        // increaseValue adds Step once per completed pass; with Step 2 and three
                        // passes it reaches 6.
                        increaseValue += iterationStep;
                        bool stopResult;
                        // The stop test runs after the pass has been imported, so it never
                        // prevents the pass it follows; a result that is not a boolean lets the
                        // loop continue.
                        if (stopByCondition &&
                            Boolean.TryParse(
                                GetTransformationContext().EvaluateExpressions(GetRepresentation(),
                                                                               stopConditionValue,
                                                                               GetCurrentRepresentationLocation()),
                                out stopResult))
                        {
                            if (stopResult)
                            {
                                break;
                            }
                        }
                    }

                    // Возвращаем старые значения относительных привязок
                    int lastPreservedOrder = 0;
                    // Putting the saved paths back leaves the descriptor as it was for later
                    // imports that read the same nodes.
                    foreach (XmlNode source in node.SelectNodes("./*[name() != 'ArrayElements']//Source"))
                    {
                        source.Attributes["SourcePath"].Value = oldSources[lastPreservedOrder];
                        lastPreservedOrder += 1;
                    }

                    // The total goes up the parent chain to the enclosing page, so later relative
                    // reads on that page are shifted by the rows stepped over here.
                    if (increaseParallax)
                    {
                        IncreaseParallax(increaseValue);
                    }
                }
            }
        }
    }


    /// <summary>
    /// Root of the tree: it has an empty path, no parent, and the descriptor document itself as its
    /// node. It answers every shared-state getter except GetCurrentPage, GetParallax and
    /// IncreaseParallax.
    /// </summary>
    internal class ImportDocument : ImportArray
    {
        private ExcelPagesManager _excelPagesManager;
        private EditableXmlRepresentation _xmlRepresentation;
        private IExcelReader _excelReader;
        private TransformationContext _context;
        private int? _maxRowCountAllowed = null;

        public ImportDocument(IExcelReader excelReader, XmlDocument importDescriptor, string templateHandle, int? maxRowCountAllowed = null)
            : base(DataPath.EmptyPath, importDescriptor, null)
        {
            _excelReader = excelReader;
            _xmlRepresentation = XmlRepresentation.CreateEmptyEditable(templateHandle);
            // Creating the pages manager reads every PreOperated anchor from every sheet right
            // away.
            _excelPagesManager = new ExcelPagesManager(importDescriptor, _excelReader);
            _context = new TransformationContext(GetExpressionFactory());
            _maxRowCountAllowed = maxRowCountAllowed;
        }


        private static IExpressionFactoryProvider CreateDefaultExpressionFactoryProvider()
        {
            return new ExLang.Providers.SingleThreadExpressionFactoryPerResolveProvider();
        }

        private static IExpressionFactory GetExpressionFactory()
        {
            return GetExpressionFactoryProvider().GetExpressionFactory();
        }

        /// <summary>
        /// Asks the ExpressionFactoryProviderFactory instance for a provider, passing
        /// CreateDefaultExpressionFactoryProvider as a delegate.
        /// </summary>
        private static IExpressionFactoryProvider GetExpressionFactoryProvider()
        {
            return ExpressionFactoryProviderFactory.GetInstance().GetProvider(CreateDefaultExpressionFactoryProvider);
        }

        public override IExcelReader GetExcelReader()
        {
            return _excelReader;
        }

        public override ExcelPagesManager GetPagesManager()
        {
            return _excelPagesManager;
        }

        public override EditableXmlRepresentation GetRepresentation()
        {
            return _xmlRepresentation;
        }

        public override TransformationContext GetTransformationContext()
        {
            return _context;
        }

        public override void Import()
        {
            // The reset after each top-level item makes the next one search from the first sheet
            // again; items nested inside a Switch share the cursor until that Switch returns.
            foreach (XmlNode node in GetImportDescriptorNode().SelectNodes("./DocumentTransformation/Content/*"))
            {
                ImportNode(node);
                _excelPagesManager.ResetSheetIndex();
            }
        }

        /// <summary>
        /// Only Page, TargetArray and Switch are handled at this level; other names are ignored.
        /// Switch children go back through this method, so a Mode can hold pages, arrays or further
        /// Switches.
        /// </summary>
        private void ImportNode(XmlNode node)
        {
            if (node.Name.Equals("Page"))
            {
                var pagaImporter = new ImportPage(GetCurrentRepresentationLocation(), node, this);
                pagaImporter.Import();
            }
            
            if (node.Name.Equals("TargetArray"))
            {
                var groupImporter = new ImportDynamicSection(GetCurrentRepresentationLocation(), node, this);
                groupImporter.Import();
            }
            
            if (node.Name.Equals("Switch"))
            {
                bool modeFound = false;
                foreach (XmlNode item in node.ChildNodes)
                {
                    if (item.Name.Equals("Mode"))
                    {
                        bool modeMatches;
						string str = GetTransformationContext().EvaluateExpressions(GetRepresentation(), item.Attributes["Test"].Value, GetCurrentRepresentationLocation());
                        if (Boolean.TryParse(str, out modeMatches))
                        {
                            if (modeMatches)
                            {
                                foreach (XmlNode modeNode in item.ChildNodes)
                                {
                                    ImportNode(modeNode);
                                }
                                modeFound = true;
                                break;
                            }
                        }
                    }
                }
                if ((node.SelectSingleNode("./Default") != null) && (!modeFound))
                {
                    foreach (XmlNode modeNode in node.SelectSingleNode("./Default").ChildNodes)
                    {
                        ImportNode(modeNode);
                    }
                }
            }
        }

        public override int? MaxRowCountAllowed
        {
            get { return _maxRowCountAllowed; }
        }

        /// <summary>
        /// Write-only pass-through to the expression context.
        /// </summary>
        public bool ExLangEmptyValuesAsZeros
        {
            set { _context.ExLangEmptyValuesAsZeros = value; }
        }
    }

    internal class ImportDynamicSection : ImportArray
    {
        /// <summary>
        /// Manager for the group being imported; while it is set, descendants get it from
        /// GetPagesManager instead of the parent's.
        /// </summary>
        private ExcelPagesManager _groupIterationManager;

        public ImportDynamicSection(DataPath currentRepresentationLocation, XmlNode importDescriptorNode, ImportNode parent)
            : base(currentRepresentationLocation, importDescriptorNode, parent)
        {
        }

        public override ExcelPagesManager GetPagesManager()
        {
            if (_groupIterationManager != null)
                return _groupIterationManager;
            return GetParent().GetPagesManager();
        }

        public override void Import()
        {
            DataPath sectionRepresentationLocation = GetCurrentRepresentationLocation().Combine(GetRelatedTargetPath());
            // Group boundaries are the sheets matching the anchors of the first Page in the
            // content.
            XmlNode anchorFields = GetImportDescriptorNode().SelectSingleNode("./Content/Page[1]/AnchorFields");
            while (true)
            {
                // Each pass asks the parent's manager for the next group; that call leaves the
                // parent's cursor just after the group's first sheet, so successive passes find
                // successive groups.
                _groupIterationManager = GetParent().GetPagesManager().GetManagerForGroupIteration(anchorFields,
                                                                                                   GetRepresentation(),
                                                                                                   
                                                                                                   sectionRepresentationLocation,
                                                                                                   GetTransformationContext());
                if (_groupIterationManager == null)
                {
                    // The field is null from here on, so later lookups fall back to the parent's
                    // manager.
                    break;
                }
                // Every group gets its own new array element.
                DataPath pageSectionRepresentationLocation = GetNewDynamicSectionPath(); 
                
                foreach (XmlNode node in GetImportDescriptorNode().SelectNodes("./Content/*"))
                {
                    if (node.Name.Equals("Page"))
                    {
                        var pagaImporter = new ImportPage(pageSectionRepresentationLocation, node, this);
                        pagaImporter.Import();
                    }
                    else if (node.Name.Equals("TargetArray"))
                    {
                        var groupImporter = new ImportDynamicSection(pageSectionRepresentationLocation, node, this);
                        groupImporter.Import();
                    }
                    // Rewinding after each child makes every Page and nested array search from the
                    // group's first sheet, so the first Page, whose anchors define the group,
                    // binds to the sheet that opened it.
                    _groupIterationManager.ResetSheetIndex();
                }
            }
        }
    }


    internal class ImportPage : ImportArray
    {
        /// <summary>
        /// Sheet bound to this page, or null when no sheet matched.
        /// </summary>
        object _page;
        /// <summary>
        /// Row shift for relative addresses on this page; it starts at 0 and changes only through
        /// IncreaseParallax.
        /// </summary>
        private int _parallax;
        private XmlAttributeCollection _rowCountRulesAttributes;
        private bool _rowCountRulesAttributesGot;

        public ImportPage(DataPath currentRepresentationLocation, XmlNode importDescriptorNode, ImportNode parent)
            : base(currentRepresentationLocation, importDescriptorNode, parent)
        {
            // The sheet is claimed at construction, advancing the manager's cursor before Import
            // runs.
            _page = GetPagesManager().GetNextSheet(importDescriptorNode.SelectSingleNode("./AnchorFields"),
                                                   GetRepresentation(), GetCurrentRepresentationLocation(),
                                                   GetTransformationContext());
       }

        public override Object GetCurrentPage()
        {
            return this._page;
        }

        public override void Import()
        {
            // Проверяем документ на предмет размера, что бы при импорте большого файла мы кидали ошибку, а не получили вечный процесс и ООМ
            if (_page != null)
            {
                if (CheckRowCountNeeded)
                {
                    var maxRowCountAllowed = MaxRowCountAllowed;
                    if (maxRowCountAllowed != null)
                    {
                        // Example: a limit of 1000 with 5 header and 2 footer rows lets a sheet of
                        // up to 1007 rows through and rejects 1008.
                        if (maxRowCountAllowed + HeaderRowsSize + FooterRowsSize < GetExcelReader().GetRowsCountOnSheet(GetCurrentPage()))
                        {
                            throw new Jalmevo.WELTERIX.DocEngine.Interaction.Exceptions.ExcelImportException("Превышено максимально допустимое количество строк в книге Excel");
                        }
                    }
                }

                // Content is imported only when a sheet was found; a page with no match adds
                // nothing.
                ImportContents(GetCurrentRepresentationLocation(), GetImportDescriptorNode(), "./Content/*");
            }
        }

        /// <summary>
        /// получение атрибутов <RowCountRules />, если они есть
        /// </summary>
        private XmlAttributeCollection RowCountRulesAttributes
        {
            get
            {
                // The flag is set before the lookup so that a missing RowCountRules element is
                // searched for only once.
                if (!_rowCountRulesAttributesGot)
                {
                    _rowCountRulesAttributesGot = true;
                    var xmlRowCountRulesNode = GetImportDescriptorNode().SelectSingleNode("./RowCountRules");
                    if (xmlRowCountRulesNode != null && xmlRowCountRulesNode.Attributes != null)
                    {
                        _rowCountRulesAttributes = xmlRowCountRulesNode.Attributes;
                    }
                }
                return _rowCountRulesAttributes;
            }
        }

        /// <summary>
        /// проверять ли кол-во строк?
        /// </summary>
        private bool CheckRowCountNeeded
        {
            get
            {
                // This is false unless the element exists and its CheckRowCountNeeded attribute
                // parses as a boolean true.
                if (RowCountRulesAttributes == null)
                {
                    return false;
                }
                var xmlAttribute = RowCountRulesAttributes["CheckRowCountNeeded"];
                if (xmlAttribute == null)
                {
                    return false;
                }
                bool check;
                if (Boolean.TryParse(xmlAttribute.Value, out check))
                {
                    return check;
                }
                return false;
            }
        }

        /// <summary>
        /// кол-во строк для заголовка
        /// </summary>
        private int HeaderRowsSize
        {
            get
            {
                // A missing element or attribute, or text that is not an integer, gives 0;
                // FooterRowsSize follows the same rule.
                if (RowCountRulesAttributes == null)
                {
                    return 0;
                }
                var xmlAttribute = RowCountRulesAttributes["HeaderRowsSize"];
                if (xmlAttribute == null)
                {
                    return 0;
                }
                int rowCount;
                if (!Int32.TryParse(xmlAttribute.Value, out rowCount))
                {
                    return 0;
                }
                return rowCount;
            }
        }


        /// <summary>
        /// кол-во строк для подвала
        /// </summary>
        private int FooterRowsSize
        {
            get
            {
                if (RowCountRulesAttributes == null)
                {
                    return 0;
                }
                var xmlAttribute = RowCountRulesAttributes["FooterRowsSize"];
                if (xmlAttribute == null)
                {
                    return 0;
                }
                int rowCount;
                if (!Int32.TryParse(xmlAttribute.Value, out rowCount))
                {
                    return 0;
                }
                return rowCount;
            }
        }

        public override int GetParallax()
        {
            return _parallax;
        }

        /// <summary>
        /// Reached through the parent chain from ImportArrayElements when ParallaxDepends is
        /// "true".
        /// </summary>
        public override void IncreaseParallax(int delta)
        {
            _parallax += delta;
        }

        
    }
}
