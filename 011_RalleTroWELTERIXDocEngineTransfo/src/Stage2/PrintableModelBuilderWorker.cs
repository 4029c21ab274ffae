/*
 * Turns the WPF pages loaded by the first stage into one printable Document made of pages and
 * positioned PDF elements. BuildPrintableDocument builds the element creators and splits each
 * result's pages into sections. It then walks every section, group and page, adding a new document
 * page for each WPF page it emits. For each page it recurses through the logical tree and sends
 * tables, containers and single controls to their creators. A dynamic table that does not fit
 * keeps its progress in a GlobalIterationState, which makes the group's pages be emitted again to
 * continue the table. Controls whose binding is flagged as asided are queued and built only after
 * the final page count is known.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Windows;
using RalleTro.WELTERIX.DocEngine.ExLang;
using RalleTro.WELTERIX.DocEngine.TemplateProperties.MetaInfo;
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.PrintableModel;
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage1;
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage2.DynamicLocation;
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage2.DynamicTable;
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage2.PDFControls;
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage2.TableDimensions;
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.WpfControls;
using Control = System.Windows.Controls.Control;
using BarCode = RalleTro.WELTERIX.DocEngine.Transformation.PDF.WpfControls.BarCode;
using FixedTextBox = RalleTro.WELTERIX.DocEngine.Transformation.PDF.WpfControls.FixedTextBox;
using Line = RalleTro.WELTERIX.DocEngine.Transformation.PDF.WpfControls.Line;
using Rectangle = RalleTro.WELTERIX.DocEngine.Transformation.PDF.WpfControls.Rectangle;
using TextBox = RalleTro.WELTERIX.DocEngine.Transformation.PDF.WpfControls.TextBox;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage2
{
    /// <summary>
    /// Воркер преобразования загруженных Wpf страниц в печатную модель
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Все поля класса необходимы для работы метода")]
    internal class PrintableModelBuilderWorker
    {
        /// <summary>
        /// Padding added below the lowest nested grid inside a dynamic-table cell when deciding
        /// whether the row must grow. For example, a nested grid with Top 14 in a row of height 12
        /// makes that row 14.5 high.
        /// </summary>
        private const float DynamicTableExtenderModifier = 0.5f;
        /// <summary>
        /// Backing field for AsidedWpfControls. It is created on first use and lives as long as
        /// this worker. Nothing in this class resets it between BuildPrintableDocument calls.
        /// </summary>
        private AsidedWpfControls _asidedWpfControls;

        /// <summary>
        /// Set once in the constructor and handed to every DataExtractor created in
        /// BuildPrintableDocument.
        /// </summary>
        private IExpressionFactory ExpressionFactory { get; set; }

        public PrintableModelBuilderWorker(IExpressionFactory expressionFactory)
        {
            ExpressionFactory = expressionFactory;
        }
        
        #region Properties

        /// <summary>
        /// Replaced by a new Document on each BuildPrintableDocument call. The worker keeps it,
        /// CurrentPage and the creators as instance state, so two overlapping calls on one worker
        /// would share them.
        /// </summary>
        private Document PrintableDocument { get; set; }

        /// <summary>
        /// Always the last page added. Reading it before the first AddPageToDocument call fails
        /// because the index is -1. Adding a page moves it forward, so elements always go to the
        /// newest page unless a caller holds an older element list.
        /// </summary>
        private Page CurrentPage => PrintableDocument.Pages[PrintableDocument.Pages.Count - 1];

        private void AddPageToDocument(DataExtractor dataExtractor)
        {
            PrintableDocument.Pages.Add(PdfPageCreator.CreatePrintableElement());
            dataExtractor.AddEnvironment("@PageIndex", (CurrentPageIndex + 1).ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Zero-based index of the last page, or -1 while the document is empty. It is stored with
        /// each deferred control as its host page.
        /// </summary>
        private int CurrentPageIndex => PrintableDocument.Pages.Count - 1;

        /// <summary>
        /// Sections of the Stage1Result currently being walked. They are replaced for each result
        /// in BuildPrintableDocument.
        /// </summary>
        private List<Section> Sections { get; set; }

        /// <summary>
        /// Taken from the caller on each build. Binding, path and dynamic-table failures are
        /// recorded here and processing continues. Only the checks on input, table interfaces and
        /// static row ranges throw.
        /// </summary>
        private ErrorRegistry ErrorRegistry { get; set; }

        /// <summary>
        /// Элементы, которые будут размещены вне очереди
        /// </summary>
        private AsidedWpfControls AsidedWpfControls => _asidedWpfControls ?? (_asidedWpfControls = new AsidedWpfControls());

        /// <summary>
        /// The WPF page being converted. Its ControlTreeRoot is the tree in which the predecessors
        /// of flexibly located controls are looked up.
        /// </summary>
        private PrintableWpfPage CurrentPrintableWpfPage { get; set; }

        /// <summary>
        /// This and the other creator properties are rebuilt on every BuildPrintableDocument call.
        /// The same font, rectangle, text box and fixed text creators are handed to the composite
        /// creators, so any pooling inside them is shared across all element kinds of one document.
        /// </summary>
        private IPdfFontCreator PdfFontCreator { get; set; }

        private IPdfRectangleCreator PdfRectangleCreator { get; set; }

        private IPdfLineCreator PdfLineCreator { get; set; }

        private IPdfTextBoxCreator PdfTextBoxCreator { get; set; }

        private ColAndRowSpanInfoCreator PdfColAndRowSpanInfoCreator { get; set; }

        private IPdfBarCodeCreator PdfBarCodeCreator { get; set; }

        private IPdfQrCodeCreator PdfQrCodeCreator { get; set; }

        private PdfFixedDataCreator PdfFixedDataCreator { get; set; }

        private IPdfFixedTextCreator PdfFixedTextCreator { get; set; }

        private PdfLabeledTextBoxCreator PdfLabeledTextBoxCreator { get; set; }

        private PdfPageBorderCreator PdfPageBorderCreator { get; set; }

        private PdfPageCreator PdfPageCreator { get; set; }

        private PdfTableCellCreator PdfTableCellCreator { get; set; }

        private PdfTableColumnCollectionCreator PdfTableColumnCollectionCreator { get; set; }

        private PdfTableRowCollectionCreator PdfTableRowCollectionCreator { get; set; }
     
        private PdfVulgarFractionCreator PdfVulgarFractionCreator { get; set; }

        private PdfTableCreator PdfTableCreator { get; set; }

        /// <summary>
        /// Computes dynamic positions from predecessor controls and records its errors in the same
        /// registry. Its container limits are set and cleared around each container in
        /// ProcessLogicalTree.
        /// </summary>
        private DynamicLocationQualifier DynamicLocationQualifier { get; set; }

        #endregion Properties

        /// <summary>
        /// Checks the input, rebuilds all creators, then converts each Stage1Result in list order
        /// with its own DataExtractor. After that it publishes the final page count to every
        /// extractor and builds the deferred controls. Pages from all results go into one document,
        /// so page numbering continues across results. The list must be non-empty, with no null
        /// item and no item without pages, or an exception is thrown before any state changes.
        /// </summary>
        public Document BuildPrintableDocument(IList<Stage1Result> stage1Result, ErrorRegistry errorRegistry, ILayoutPolicy layoutPolicy)
        {
            //проверка на непустой набор загруженных страниц
            if (stage1Result == null || stage1Result.Count == 0 || stage1Result.Any(r => r == null || r.PrintableWpfPages == null))
            {
                throw new ArgumentNullException("stage1Result", @"Набор WPF страниц содержит пустое значение");
            }
            // A single result without pages rejects the whole call, even if the other results have
            // pages.
            if (stage1Result.Any(r => r.PrintableWpfPages.Count == 0))
            {
                throw new Exception("Ни одна страница WPF не загружена");
            }

            // Resets the policy's parent location to a default Point (0,0) before any layout.
            // layoutPolicy is used here without a null check.
            layoutPolicy.ParentXLocation = new Point();

            PdfFontCreator = new PdfFontCreatorWithPooling(new PdfFontCreator());
            PdfRectangleCreator = new PdfRectangleCreatorWithPooling(new PdfRectangleCreator());
            PdfTextBoxCreator = new PdfTextBoxCreatorWithPooling(new PdfTextBoxCreator(PdfFontCreator, PdfRectangleCreator));
            PdfColAndRowSpanInfoCreator = new ColAndRowSpanInfoCreator();

            PdfBarCodeCreator = new PdfBarCodeCreatorWithPooling(new PdfBarCodeCreator(PdfFontCreator));
            PdfQrCodeCreator = new PdfQrCodeCreator();
            PdfFixedTextCreator = new PdfFixedTextCreatorWithPooling(PdfFontCreator);
            PdfFixedDataCreator = new PdfFixedDataCreator(PdfFontCreator, PdfFixedTextCreator);
            PdfLineCreator = new PdfLineCreatorWithPooling(new PdfLineCreator());
            PdfLabeledTextBoxCreator = new PdfLabeledTextBoxCreator(PdfFontCreator, PdfRectangleCreator, PdfLineCreator,
                                                                    PdfTextBoxCreator);
            PdfPageBorderCreator = new PdfPageBorderCreator(PdfRectangleCreator);
            PdfPageCreator = new PdfPageCreator();
            PdfTableCellCreator = new PdfTableCellCreator();
            PdfTableColumnCollectionCreator = new PdfTableColumnCollectionCreator();
            PdfTableRowCollectionCreator = new PdfTableRowCollectionCreator();
            PdfVulgarFractionCreator = new PdfVulgarFractionCreator(PdfTextBoxCreator, PdfFixedTextCreator);
            PdfTableCreator = new PdfTableCreator(PdfTableCellCreator, PdfTableColumnCollectionCreator, PdfTableRowCollectionCreator);
            
            ErrorRegistry = errorRegistry;
            DynamicLocationQualifier = new DynamicLocationQualifier(errorRegistry);
            // The landscape preference comes only from the first result's template. A
            // PageDescriptor can still override orientation on individual pages.
            PrintableDocument = new Document {Preferences = {PaperLandscapeOriented = IsLandscapeOrientation(stage1Result.First().Representation.TemplateHandle)}};

            var dataExtractors = new List<DataExtractor>();

            // Pages are added as they are walked, so the document order follows the list order,
            // then section order, then group order.
            foreach (Stage1Result stage1Result1 in stage1Result)
            {
                //создание экстрактора для данных первого представления
                DataExtractor dataExtractor = new DataExtractor(ExpressionFactory, stage1Result1.Representation);
                dataExtractors.Add(dataExtractor);
                //разбиение набора загруженных печатных страниц WPF на последовательные разделы (множественные / простые)
                Sections = SectionHelper.DividePagesToSections(stage1Result1.PrintableWpfPages);

                //рекурсивный обход разделов с учетом их атрибутов
                foreach (Section section in Sections)
                {
                    ProcessSection(section, dataExtractor);
                }
            }

            // The total is known only now, after every result has been walked. Of all controls,
            // only the deferred ones built next are evaluated after @DocumentPagesCount is set.
            foreach (DataExtractor dataExtractor in dataExtractors)
            {
                dataExtractor.AddEnvironment("@DocumentPagesCount", PrintableDocument.Pages.Count.ToString());
            }

            // Must run after the page count is published, because deferred controls are evaluated
            // here against the finished page list.
            ProcessAsidedWpfContros();

            return PrintableDocument;
        }

        /// <summary>
        /// Asks the meta-info provider for the template's properties XML. Returns true only if its
        /// PDFOrientation property is exactly "landscape". A missing or empty XML, any other value,
        /// or different letter case all give portrait.
        /// </summary>
        private static bool IsLandscapeOrientation(string templateHandle)
        {
            bool landscapeRequired = false;
            string propertiesXML = MetaInfoProviderFactory.GetInstance().GetProvider().GetDocumentMetaInfo(templateHandle, "properties");
            if (!string.IsNullOrEmpty(propertiesXML))
            {
                TemplatePropertiesMetaInfo propertiesInfoClass = new TemplatePropertiesMetaInfo();
                propertiesInfoClass.Initialize(propertiesXML);
                string orientationValue = propertiesInfoClass.GetProperty("PDFOrientation");
                if (orientationValue == "landscape")
                {
                    landscapeRequired = true;
                }
            }

            return landscapeRequired;
        }

        /// <summary>
        /// Обработать элементы почерку, см AsidedWpfControls
        /// </summary>
        private void ProcessAsidedWpfContros()
        {
            if (AsidedWpfControls.WpfControlsList.Count == 0)
            {
                return;
            }

            // Each deferred control is evaluated with the extractor and parent data path captured
            // when it was queued. It therefore reads the same data context it had during the walk,
            // but only after the whole document exists.
            foreach (AsidedWpfControlDescriptor asidedWpfdescriptor in AsidedWpfControls.WpfControlsList)
            {
                IPrintableBindingInfo controlDataProvider = (IPrintableBindingInfo) asidedWpfdescriptor.WpfControl;
                string data = asidedWpfdescriptor.DataExtractor.GetValue(controlDataProvider.BoundTo,
                                                                         asidedWpfdescriptor.ParentDataPath);

                // A host page index outside the document's page range skips the control silently;
                // no error is registered.
                if (asidedWpfdescriptor.HostPageNumber >= 0 && asidedWpfdescriptor.HostPageNumber < PrintableDocument.Pages.Count)
                {
                    IList<IPrintableElement> printableElements = PrintableDocument.Pages[asidedWpfdescriptor.HostPageNumber].Elements;

                    // Falls back to the host page's element list when no parent list was captured,
                    // and to empty location data when none was stored. The captured parent list
                    // may be a table cell's contents rather than the page itself. New elements are
                    // appended after everything already in that list.
                    BuildPrintableElement(asidedWpfdescriptor.ParentElements ?? printableElements, asidedWpfdescriptor.WpfControl,
                                data, asidedWpfdescriptor.DynamicModification, asidedWpfdescriptor.DynamicLocationData ?? DynamicLocationQualifier.GetEmptyDynamicLocationData());
                }
            }
        }

        /// <summary>
        /// Emits a section once, or once per child node of its bound data when the section is
        /// multiple. Iterations whose optional export condition fails are skipped.
        /// </summary>
        private void ProcessSection(Section section, DataExtractor dataExtractor)
        {
            // получить  PrintableWpfPages из parent секции
            IList<PrintableWpfPage> pages = section.PrintableWpfPages;
            // A section with no pages, or with a null first page, emits nothing.
            if (pages.Count == 0 || pages[0] == null)
            {
                return;
            }
            bool isMultiple = section.IsMultiple;
            // Stays the root path if parsing fails. A simple section with a bad or empty BoundTo
            // is therefore processed against the root without any error being recorded.
            DataPath parentPath = DataPath.RootPath;
            try
            {
                //путь с учетом контекста родительской страницы
                parentPath = DataPath.Parse(section.BoundTo);
            }
            catch (Exception ex)
            {
                //ошибка регистрируется только для множественных разделов
                if (isMultiple)
                {
                    string errorDescription;
                    if (string.IsNullOrEmpty(section.BoundTo))
                    {
                        errorDescription = "Атрибут BoundTo содержит пустое значение.";
                    }
                    else
                    {
                        // For a non-empty BoundTo that does not parse, the inner exception's
                        // message is preferred when there is one.
                        errorDescription = ex.InnerException != null ? ex.InnerException.Message : ex.Message;
                    }
                    //записать в реестр ошибку
                    ErrorRegistry.RegisterError("Ошибка обработки пути DataPath множественного раздела", errorDescription, section.BoundTo, section.Name);
                }
            }
            int iterationCount = 1;
            // A multiple section repeats once per child of the parent path; a child count of zero
            // or less gives no iterations and no pages. Example: three child nodes give the
            // indexed paths 0, 1 and 2.
            if (isMultiple)
            {
                // получить количество дочерних узлов
                iterationCount = dataExtractor.GetChildCount(parentPath);
                if (iterationCount <= 0)
                {
                    iterationCount = 0;
                }
            }
            
            for (int i = 0; i < iterationCount; i++)
            {
                DataPath currentPath = isMultiple ? BoundToUtil.GetIndexedPath(parentPath, i) : parentPath;
                
                //проверка возможности экспорта множественного раздела 

                if (!dataExtractor.ExportSection(section.OptionalExportCondition, currentPath))
                {
                    continue;
                }

                ProcessSectionIteration(section, currentPath, dataExtractor);
            }
        }

        /// <summary>
        /// Emits each group's WPF pages and repeats the group while a dynamic table inside it still
        /// has rows to continue. A fresh GlobalIterationState for each section iteration keeps
        /// table progress from carrying over between repetitions of a multiple section.
        /// </summary>
        private void ProcessSectionIteration(Section section, DataPath dataPath, DataExtractor dataExtractor)
        {
            GlobalIterationState globalIterationState = new GlobalIterationState();

            foreach (Group group in section.Groups)
            {
                // One pass emits a new document page for each WPF page in the group.
                // ProcessDynamicTable sets the multiplicity level when it registers a table, and
                // the loop repeats while the level stays above zero. After each pass the last
                // element's iteration index is advanced. When that element cannot continue, states
                // are removed until one can or the level reaches zero, which ends the group.
                do
                {
                    foreach (PrintableWpfPage printableWpfPage in group.PrintableWpfPages)
                    {
                        ProcessPrintableWpfPage(dataPath, printableWpfPage, globalIterationState, dataExtractor);
                    }
                    globalIterationState.IncreaseLastElementsIterationIndex();
                    if (!globalIterationState.DoNextIteration)
                    {
                        while (!globalIterationState.DoNextIteration && globalIterationState.CurrentIterationMultiplicityLevel > 0)
                        {
                            globalIterationState.RemoveLastElementsIterationState();
                        }
                    }

                } while (globalIterationState.CurrentIterationMultiplicityLevel > 0);
            }
        }

        /// <summary>
        /// Adds a fresh document page first, so CurrentPage and CurrentPageIndex refer to it while
        /// the page's controls are walked. Controls go into that page unless a dynamic location
        /// asks for another new page.
        /// </summary>
        private void ProcessPrintableWpfPage(DataPath dataPath, PrintableWpfPage printableWpfPage,
                                             GlobalIterationState globalIterationState, DataExtractor dataExtractor)
        {
            //добавить страницу в документ
            AddPageToDocument(dataExtractor);

            ErrorRegistry.PrintablePageFileName = printableWpfPage.PrintablePageFile;
            // Dynamic-table nesting depth restarts at zero on every page, so a table's depth
            // counts only the enclosing tables on the same page.
            globalIterationState.DynamicTableMultiplicityLevel = 0;
            CurrentPrintableWpfPage = printableWpfPage;
            ProcessLogicalTree(CurrentPage.Elements, printableWpfPage.ControlTreeRoot as DependencyObject, dataPath, globalIterationState, null, dataExtractor);

            // Обработка печатных страниц с поддержкой портретной и ландшафтной ориентаций 
            var pageDescriptor = ((FrameworkElement)printableWpfPage.ControlTreeRoot).Resources["PageDescriptor"] as PageDescriptor;
            // The root was cast to FrameworkElement to reach its resources, so a root of another
            // type throws. The PageDescriptor resource is optional; without it the page keeps the
            // document's default orientation and gets no border.
            if (pageDescriptor != null)
            {
                if (pageDescriptor.Orientation != null)
                {
                    // Vertical maps to portrait and any other non-null value to landscape. A null
                    // Orientation leaves the page as created.
                    CurrentPage.Orientation = pageDescriptor.Orientation == Orientation.Vertical
                                                  ? PageOrientation.Portrait
                                                  : PageOrientation.Landscape;
                }
                
                // Runs after the logical tree, so the border rectangles come last in the page's
                // element list.
                BuildPageBorder(CurrentPage.Elements, pageDescriptor.StandardPageBorder);
            }
        }
        
        /// <summary>
        /// Создает внешнюю рамку страницы в конец коллекции печатных элементов
        /// </summary>
        /// <param name="parentPrintableElements"></param>
        /// <param name="standardPageBorderKind"> </param>
        private void BuildPageBorder(IList<IPrintableElement> parentPrintableElements,
            StandardPageBorderKind standardPageBorderKind)
        {
            var pageBorderRectangles = new List<IPrintableElement>();
            if (standardPageBorderKind == StandardPageBorderKind.None)
            {
                return;
            }

            // Each kind combines a set of filled rectangles with no border, a single border or a
            // dual border. None returns earlier, and any kind not listed here adds nothing.
            switch (standardPageBorderKind)
            {
                case StandardPageBorderKind.FourFilledRectanglesVertical:
                    pageBorderRectangles.AddRange(PdfPageBorderCreator.CreateFourFilledRectangles());

                    break;
                case StandardPageBorderKind.OneBorderFourAdditionalHoles:
                    pageBorderRectangles.AddRange(PdfPageBorderCreator.CreateFourFilledRectangles());
                    pageBorderRectangles.AddRange(PdfPageBorderCreator.CreateStandartPageBorder());

                    break;
                case StandardPageBorderKind.OneBorderFourAdditionalHolesHorizontal:
                    pageBorderRectangles.AddRange(PdfPageBorderCreator.CreateFourFilledRectanglesHorizontal());
                    pageBorderRectangles.AddRange(PdfPageBorderCreator.CreateStandartPageBorder());

                    break;
                case StandardPageBorderKind.DualBorderFourAdditionalHoles:
                    pageBorderRectangles.AddRange(PdfPageBorderCreator.CreateFourFilledRectangles());
                    pageBorderRectangles.AddRange(PdfPageBorderCreator.CreateStandartPageDualBorder());

                    break;
            }

            // Each created element is cast to PrintableElement while it is copied, so the border
            // creator's results must be of that type.
            foreach (PrintableElement printableElement in pageBorderRectangles)
            {
                parentPrintableElements.Add(printableElement);
            }
        }

        /// <summary>
        /// Walks the logical children of a control in order. For each child it decides whether the
        /// child is emitted on this pass, where it goes and which handler converts it. Tables and
        /// containers handle their own children, so recursion continues only into other kinds. The
        /// parent list can change mid-walk when a dynamic location asks for a new page; later
        /// siblings at this level then go to that page too.
        /// </summary>
        private void ProcessLogicalTree(IList<IPrintableElement> parentPrintableElements, 
            DependencyObject control, DataPath dataPath, 
            GlobalIterationState globalIterationState,
            TextBoxDynamicModification textBoxDynamicModification, DataExtractor dataExtractor)
        {
            if (control == null)
            {
                return;
            }
            // Updated only while only repeatable elements are requested, from each parametrised
            // control's RepeatOnAdditionalPages. Because it is declared outside the loop, once it
            // is false it stays false for later siblings that are not parametrised controls.
            bool repaetableElement = true;
            IEnumerable children = LogicalTreeHelper.GetChildren(control);
            foreach (UIElement childControl in children.OfType<UIElement>())
            {
                DataPath currentPath = dataPath;
                bool walkChildren = true;
                // On continuation pages of a dynamic table, only controls marked
                // RepeatOnAdditionalPages are emitted again.
                if (globalIterationState.ProcessOnlyRepeatableElements)
                {
                    IDocEnginePrintableWpfControl documentEngineParametrizadedControl = childControl as IDocEnginePrintableWpfControl;
                    if (documentEngineParametrizadedControl != null)
                    {
                        repaetableElement = documentEngineParametrizadedControl.RepeatOnAdditionalPages;
                    }
                }
                if (repaetableElement)
                {
                    IElementDynamicLocationData dynamicLocationData = DynamicLocationQualifier.GetEmptyDynamicLocationData();
                    IFlexibleLocationInfo flexibleLocationInfo = childControl as IFlexibleLocationInfo;
                    // Only a control that names a predecessor is placed dynamically. Every other
                    // control keeps empty location data and its own XAML position.
                    if (flexibleLocationInfo != null && !string.IsNullOrEmpty(flexibleLocationInfo.Predecessor))
                    {
                        var parameters = new DynamicLocationQualifier.DynamicLocatoionQuilifierParameters(
                            flexibleLocationInfo, CurrentPrintableWpfPage.ControlTreeRoot as DependencyObject,
                            globalIterationState, dataPath);
                        // A control whose predecessor has not finished unloading is skipped on
                        // this pass together with its subtree.
                        if (!DynamicLocationQualifier.PredesessorIsUnloaded(parameters))
                        {
                            continue;
                        }
                        dynamicLocationData = GetElementDynamicLocation(childControl as IFlexibleLocationInfo, globalIterationState, dataPath);

                        // Detects a dynamic table that is already past its first iteration for its
                        // combined data path. Such a table continues on the page being repeated,
                        // so no additional page is added for it.
                        bool iterationProcessingWasDone = false;
                        if (childControl is IDynamicTable)
                        {
                            string guid = childControl.GetValue(FrameworkElement.NameProperty) as string;
                            if (!string.IsNullOrEmpty(guid))
                            {
                                string boundTo = ((IPrintableBindingInfo) childControl).BoundTo;
                                if (!string.IsNullOrEmpty(boundTo))
                                {
                                    boundTo = BoundToUtil.GetCombinedDataPath(boundTo, currentPath).ToString();
                                    var elementIterationState = globalIterationState.GetElementIterationState(guid, boundTo);
                                    if (elementIterationState != null && elementIterationState.IterationIndex > 0)
                                    {
                                        iterationProcessingWasDone = true; 
                                    }
                                }
                            }
                        }
                        
                        // Starts a new page when the location data asks for one. Because the
                        // parameter is reassigned, this control and every later sibling at this
                        // level go to the new page.
                        if (dynamicLocationData.CreateAdditionalPage && !iterationProcessingWasDone)
                        {
                            AddPageToDocument(dataExtractor);
                            parentPrintableElements = CurrentPage.Elements;
                        }
                    }
                    // The order of the tests matters: a control matching several of them is
                    // handled only by the first.
                    if (childControl is IDynamicTable)
                    {
                        ProcessDynamicTable(parentPrintableElements, childControl, currentPath, globalIterationState, dynamicLocationData, dataExtractor);
                        walkChildren = false;
                    }
                    else if (childControl is IStaticTable)
                    {
                        ProcessStaticTable(parentPrintableElements, childControl, currentPath, globalIterationState, dynamicLocationData, dataExtractor);
                        walkChildren = false;
                    }
                    else if (childControl is DocEngineWpfContainer)
                    {
                        DocEngineWpfContainer container = childControl as DocEngineWpfContainer;
                        // Bracketing ProcessContainer keeps the container's maximum coordinates
                        // registered in the qualifier only while the container's own contents are
                        // processed.
                        DynamicLocationQualifier.SetContainerMaxCoords(container);
                        ProcessContainer(parentPrintableElements, container, currentPath, globalIterationState, dynamicLocationData, dataExtractor);
                        DynamicLocationQualifier.ClearContainerMaxCoords();
                        walkChildren = false;
                    }
                    else if (childControl is IDocEnginePrintableWpfControl)
                    {
                        // The caller's text modification, such as a table cell's size deltas,
                        // reaches only direct children; the recursion below passes null.
                        ProcessPrintableWpfControl(parentPrintableElements, childControl as IDocEnginePrintableWpfControl, currentPath,
                                                   textBoxDynamicModification, dynamicLocationData, dataExtractor);
                    }
                    if (childControl != null)
                    {
                        if (walkChildren)
                        {
                            ProcessLogicalTree(parentPrintableElements, childControl, currentPath, globalIterationState, null, dataExtractor);
                        }
                    }
                }
            }
        }
       
        /// <summary>
        /// Resolves a control's text and hands it to BuildPrintableElement. A bound control reads
        /// its value from the extractor at the given path, which an NSI lookup keyed by that value
        /// can then replace. An unbound static-value provider uses its fixed Value, and any other
        /// control gets an empty string. A failed read is recorded and leaves the value empty,
        /// while a failed lookup keeps the value read before it. In both cases the element is still
        /// built.
        /// </summary>
        private void ProcessPrintableWpfControl(IList<IPrintableElement> parentPrintableElements, 
            IDocEnginePrintableWpfControl printableWpfControl,
            DataPath dataPath, TextBoxDynamicModification textBoxDynamicModification, IElementDynamicLocationData dynamicLocationData, DataExtractor dataExtractor)
        {
            if (!printableWpfControl.ExportToPrintableModel)
            {
                return;
            }
            // Marked as processed even when it is deferred below or its value fails to resolve.
            printableWpfControl.ElementAlreadyProcessed = true;
            string data = "";

            IPrintableBindingInfo controlDataProvider = printableWpfControl as IPrintableBindingInfo;

            if (controlDataProvider != null)
            {
                if (!string.IsNullOrEmpty(controlDataProvider.BoundTo))
                {
                    // если это элемент почерка
                    if (AsidedControlQualifier.IsAsidedControl(controlDataProvider.BoundTo))
                    {
                        AsidedWpfControls.AddWpfControl(printableWpfControl as DocEnginePrintableWpfControl,
                                                        CurrentPageIndex, dataPath, dataExtractor,
                                                        parentPrintableElements, textBoxDynamicModification,
                                                        dynamicLocationData);

                        return;
                    }

                    // обычная обработка
                    try
                    {
                        // On failure the error is recorded against the binding, and data stays
                        // empty.
                        data = dataExtractor.GetValue(controlDataProvider.BoundTo, dataPath);
                    }
                    catch (Exception exc)
                    {
                        string errorMessage = (exc.InnerException != null) ? exc.InnerException.Message : "";
                        ErrorRegistry.RegisterError(exc.Message, errorMessage, controlDataProvider.BoundTo);
                    }
                }

                IPrintableNsiBindingInfo nsiDataProvider = printableWpfControl as IPrintableNsiBindingInfo;
                if (nsiDataProvider != null && !string.IsNullOrEmpty(nsiDataProvider.NsiBinding))
                {
                    string nsiData = "";
                    try
                    {
                        // The value already resolved is the lookup key. A failed or empty lookup
                        // keeps the original value, so NSI text replaces it only when it is
                        // non-empty. Example: data "5" with a lookup that returns empty stays "5".
                        nsiData = dataExtractor.GetValueFromNSI(nsiDataProvider.NsiBinding, data);
                    }
                    catch (Exception exc)
                    {
                        string errorMessage = (exc.InnerException != null) ? exc.InnerException.Message : "";
                        ErrorRegistry.RegisterError(exc.Message, errorMessage, nsiDataProvider.NsiBinding);
                    }
                    data = String.IsNullOrEmpty(nsiData) ? data : nsiData;
                }
            }
            else if (printableWpfControl is IStaticValueProvider)
            {
                data = (printableWpfControl as IStaticValueProvider).Value;
            }

            BuildPrintableElement(parentPrintableElements, printableWpfControl as Control, data, textBoxDynamicModification, dynamicLocationData);
        }

        /// <summary>
        /// Picks the creator by the control's concrete type. Most creators return a list that is
        /// appended in order; barcodes, QR codes and lines return one element that is added
        /// directly. A control matching none of the tests produces nothing. A QR code with empty
        /// data skips its branch and falls through to the remaining tests.
        /// </summary>
        private void BuildPrintableElement(IList<IPrintableElement> parentPrintableElements,
            Control element, string data, TextBoxDynamicModification textBoxDynamicModification,
            IElementDynamicLocationData dynamicLocationData)
        {
            IList<IPrintableElement> printableElements = null;
            if (element is LabeledTextBox)
            {
                printableElements = PdfLabeledTextBoxCreator.CreatePrintableElement(element, data, dynamicLocationData);
            }
            else if (element is VulgarFraction)
            {
                printableElements = PdfVulgarFractionCreator.CreatePrintableElement(element, data, dynamicLocationData);
            }
            else if (element is StaticText || element is TextBox)
            {
                printableElements = PdfTextBoxCreator.CreatePrintableElement(element, data, textBoxDynamicModification,
                                                                             dynamicLocationData);
            }
            else if (element is FixedTextBox)
            {
                printableElements = PdfFixedTextCreator.CreatePrintableElement(element, data, dynamicLocationData);
            }
            else if (element is BarCode)
            {
                // A value that makes no EAN barcode gives null, so nothing is drawn for it.
                var barCode = PdfBarCodeCreator.CreatePrintableElement(element, data, dynamicLocationData);
                if (barCode != null)
                {
                    parentPrintableElements.Add(barCode);
                }
            }
            else if (element is WpfControls.QrCode && !string.IsNullOrEmpty(data))
            {
                // An empty value makes no QR image, so nothing is drawn for it.
                parentPrintableElements.Add(PdfQrCodeCreator.CreatePrintableElement(element, data, dynamicLocationData));
            }
            else if (element is Date)
            {
                printableElements = PdfFixedDataCreator.CreatePrintableElement(element, data, dynamicLocationData);
            }
            else if (element is Rectangle)
            {
                // Rectangles take no data, only geometry and location.
                printableElements = PdfRectangleCreator.CreatePrintableElement(element as Rectangle, dynamicLocationData);
            }
            else if (element is Line)
            {
                parentPrintableElements.Add(PdfLineCreator.CreatePrintableElement(element as Line, dynamicLocationData));
            }
            if (printableElements == null)
            {
                return;
            }
            foreach (var printableElement in printableElements)
            {
                parentPrintableElements.Add(printableElement);
            }
        }
        

        /// <summary>
        /// Получить динамические параметры размещения печатного элемента
        /// </summary>
        /// <param name="flexibleLocationInfo">Печатный элемент, предоставляющий доступ к динамическим параметрам размещения</param>
        /// <param name="globalIterationState">Состояние выгрузки динамических таблиц с целью слежения за процессом размещения печатных элементов в модели</param>
        /// <param name="parentDataPath">Путь данных родительского документа</param>
        /// <returns>Результат определения координат размещения печатного элемента</returns>
        [SuppressMessage("Microsoft.Globalization", "CA1303:Не передавайте литералы в качестве локализованных параметров", MessageId = "RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage2.ErrorRegistry.RegisterError(System.String,System.String,System.String)", Justification = "Ошибка не локализуется")]
        private IElementDynamicLocationData GetElementDynamicLocation(IFlexibleLocationInfo flexibleLocationInfo, GlobalIterationState globalIterationState, DataPath parentDataPath)
        {
            // Uses the same predecessor test as ProcessLogicalTree. Only a named predecessor leads
            // to computed location data, and the current WPF page's root is the tree searched.
            if (!string.IsNullOrEmpty(flexibleLocationInfo.Predecessor))
            {
                var parameters = new DynamicLocationQualifier.DynamicLocatoionQuilifierParameters(flexibleLocationInfo,
                                                                                                  CurrentPrintableWpfPage
                                                                                                      .ControlTreeRoot as
                                                                                                  DependencyObject,
                                                                                                  globalIterationState,
                                                                                                  parentDataPath);
                return DynamicLocationQualifier.GetDynamicLocationData(parameters);
            }

            return DynamicLocationQualifier.GetEmptyDynamicLocationData();
        }

        /// <summary>
        /// Emits one slice of a dynamic table. On the first visit it analyses the table, stores an
        /// iteration state and may defer drawing; on later visits it continues from the stored
        /// start row. A slice is header rows, a run of dynamic rows bound to indexed data paths,
        /// footer rows and an optional outer box. State is kept in GlobalIterationState and on the
        /// control itself (its Name and TableMapsContainer), so the same control object must be met
        /// on every repetition.
        /// </summary>
        private void ProcessDynamicTable(IList<IPrintableElement> parentPrintableElements, UIElement element, DataPath dataPath, GlobalIterationState globalIterationState, IElementDynamicLocationData dynamicLocationData, DataExtractor dataExtractor)
        {
            // Nesting depth of dynamic tables on this page; it is decremented at the end of the
            // method.
            globalIterationState.DynamicTableMultiplicityLevel++;
            IDynamicTable dynamicTable = (IDynamicTable)element;
            IPrintableGeometryInfo printableInfo = (IPrintableGeometryInfo)element;
            // The table's own binding is combined with the inherited path. This combined path is
            // the key for both the maps and the iteration state.
            dataPath = BoundToUtil.GetCombinedDataPath(element, dataPath);
            // Создаем или получаем карты столбцов и строк для динамической таблицы
            TableMapsContainer tableMapsContainer = dynamicTable.TableMapsContainer as TableMapsContainer;

            TableColumnsMap columnMap;
            TableRowsMap rowMap;
            TableRowsMap footerRowsMap;
            TableRowsMap headerRowsMap;

            // Maps are cached on the control and rebuilt only when the cache is absent or has no
            // entry for this path. Later slices of the same table therefore reuse the widths and
            // heights computed for the first one. A table bound to another path replaces the
            // cached container.
            if (tableMapsContainer == null || !tableMapsContainer.ContainsCardComplect(dataPath.ToString()))
            {
                tableMapsContainer = new TableMapsContainer();
                if (dynamicTable.ColumnWidthChange)
                {
                    TableColumnWidthAnalyser tableColumnWidthAnalyser = new TableColumnWidthAnalyser(dataExtractor, PdfFontCreator);
                    tableColumnWidthAnalyser.CreateTableColumnsMap(tableMapsContainer, dynamicTable, dataPath);
                    columnMap = tableMapsContainer.GetColumnMap(dataPath.ToString());
                }
                else
                {
                    columnMap = new TableColumnsMap();
                }
                // Height analysis receives the column map computed above, so it must run after
                // width analysis. It also fills the header and footer row maps for this path.
                if (dynamicTable.RowHeightChange)
                {
                    TableRowHeightAnalyser tableRowHeightAnalyser = new TableRowHeightAnalyser(dataExtractor, PdfFontCreator);
                    tableRowHeightAnalyser.CreateTableRowsMap(tableMapsContainer, dynamicTable, dataPath, columnMap);
                    rowMap = tableMapsContainer.GetDynamicRowsMap(dataPath.ToString());
                    headerRowsMap = tableMapsContainer.GetHeaderRowsMap(dataPath.ToString());
                    footerRowsMap = tableMapsContainer.GetFooterRowsMap(dataPath.ToString());
                }
                else
                {
                    rowMap = new TableRowsMap();
                    headerRowsMap = new TableRowsMap();
                    footerRowsMap = new TableRowsMap();
                }
                dynamicTable.TableMapsContainer = tableMapsContainer;
            }
            else
            {
                columnMap = tableMapsContainer.GetColumnMap(dataPath.ToString());
                rowMap = tableMapsContainer.GetDynamicRowsMap(dataPath.ToString());
                headerRowsMap = tableMapsContainer.GetHeaderRowsMap(dataPath.ToString());
                footerRowsMap = tableMapsContainer.GetFooterRowsMap(dataPath.ToString());
            }

            // The row count is the number of child nodes under the table path. With no data and a
            // positive minimum, that many rows are built anyway. Example: zero children and
            // MinimumDynamicRowCount 3 give rows at indexes 0, 1 and 2.
            int rowsCount = dataExtractor.GetChildCount(dataPath);
            if (rowsCount <= 0 && dynamicTable.MinimumDynamicRowCount > 0)
            {
                rowsCount = dynamicTable.MinimumDynamicRowCount;
            }
            Point modifiedLocation;
            Size modifiedSize;
            int startIndex, partRowCount;

            bool processOnlyRepeatableElements = globalIterationState.ProcessOnlyRepeatableElements;
            string guid = element.GetValue(FrameworkElement.NameProperty) as string;
            bool headerProcessingIsRequired = dynamicTable.HeaderCells != null;

            ElementIterationState elementIterationState;
            DynamicTableExportInfo dynamicTableExportInfo;
            // A first visit means there is no name yet, no group for the name, or no element state
            // for this path. Visits during later group repetitions find the stored state and
            // continue from it.
            if (string.IsNullOrEmpty(guid) || (!string.IsNullOrEmpty(guid) && (!globalIterationState.GroupExists(guid) || !globalIterationState.ElementExists(guid, dataPath.ToString()))))
            {
                globalIterationState.ProcessOnlyRepeatableElements = false;
                if (string.IsNullOrEmpty(guid))
                {
                    // A generated name is written back into the control's Name below, so the next
                    // repetition finds the stored state.
                    guid = WpfElementGuidHelper.GetFrameworkElementName();
                }
                // Sets the multiplicity level to the table's nesting depth before the state is
                // added. The resulting current level is saved in the state afterwards.
                globalIterationState.SetMultiplicityLevel(globalIterationState.DynamicTableMultiplicityLevel);
                elementIterationState = globalIterationState.AddElementIterationState(guid, dataPath.ToString());
                element.SetValue(FrameworkElement.NameProperty, elementIterationState.ElementGuide);
                try
                {
                    // The analyser decides how rows, header and footer are split across iterations
                    // for the given row maps and location. Any exception is recorded and the table
                    // is dropped from this page.
                    dynamicTableExportInfo =
                        new DynamicBehaviorAnalyser(ErrorRegistry).GetDynamicTableExportInfo(dynamicTable,
                                                                                             rowsCount, headerRowsMap,
                                                                                             footerRowsMap, rowMap,
                                                                                             dynamicLocationData);
                }
                catch (Exception ex)
                {
                    ErrorRegistry.RegisterError("Ошибка динамической таблицы", ex.Message, "");
                    return;
                }

                elementIterationState.IterationMultiplicityLevel = globalIterationState.CurrentIterationMultiplicityLevel;
                dynamicTableExportInfo.CurrentIterationStartRowIndex = 0;
                elementIterationState.IterationCount = dynamicTableExportInfo.IterationCount;
                elementIterationState.IterationIndex = 0;
                elementIterationState.ElementData = dynamicTableExportInfo;
                elementIterationState.WpfMultipleControl = element;
                // When the table should start on its second page, the first visit only records
                // state and draws nothing. Drawing then uses the branch for iteration index 1
                // below.
                if (dynamicTableExportInfo.UseSecondPageAsFirst)
                {
                    return;
                }
            }
            else
            {
                // Continuation visit: from here on only repeatable elements are emitted around the
                // table, until the flag is restored at the end.
                globalIterationState.ProcessOnlyRepeatableElements = true;
                elementIterationState = globalIterationState.GetElementIterationState(guid, dataPath.ToString());
                if (elementIterationState == null)
                {
                    ErrorRegistry.RegisterError("Ошибка выгрузки динамической таблицы", "Нет данных для обработки итерации для динамической таблицы.", "");
                    return;
                }
                // No iterations remain, so the caller's flag is restored and the table adds
                // nothing to this page.
                if (elementIterationState.ReminedIterationCount == 0)
                {
                    globalIterationState.ProcessOnlyRepeatableElements = processOnlyRepeatableElements;
                    return;
                }
                // Restores the current multiplicity level saved with this table's state.
                globalIterationState.CurrentIterationMultiplicityLevel = elementIterationState.IterationMultiplicityLevel;
                dynamicTableExportInfo = elementIterationState.ElementData;
                if (dynamicTableExportInfo == null)
                {
                    ErrorRegistry.RegisterError("Ошибка выгрузки динамической таблицы", "Нет данных для обработки итерации.", "");
                    return;
                }
            }

            // A finished table emits nothing on further repetitions.
            if (elementIterationState.UnloadIsComplete)
            {
                return;
            }

            // Without separate static rows every slice carries dynamic rows; with them, the export
            // info decides per iteration.
            bool exportDynamicRows = !dynamicTable.AllowSeparateStaticRows || dynamicTableExportInfo.ExportDynamicRows(elementIterationState.IterationIndex);
            
            //динамические строки

            // На первой итерации – используем те параметры размещения, которые определены в параметрах печатного элемента
            // Кроме нее – все первую страницу для всех итераций будем считать вспомогательной
            // На второй и последующих иетрациях могут использоваться вспомогательные параметры размещения динамической таблицы,
            // определяемые с помощью параметров PrintableLocationOnAdditionalPage и PrintableSizeOnAdditionalPage.
            // Если параметры размещения для вспомогательной страницы не определены явно в XAML – то берем параметры размещения искомой страницы.

            // Отдельный случай, когда данные для динамической таблицы не нашлись. В этом случае таблица разметится в том же месте, где она была описана в XAML.
            // На данном этапе попробуем разместить пустую динамическую таблицу в координатах, заданных через PrintableLocal и PrintableSize.

            if (elementIterationState.IterationIndex == 0 && !dynamicTableExportInfo.UseSecondPageAsFirst)
            {
                // The first slice uses the dynamic location and size if one applies, otherwise the
                // XAML location with the XAML width and zero height. Its row count is the
                // analyser's first-iteration count, or 0 when there is no data.
                modifiedLocation = dynamicLocationData.ApplyDynamicLocation
                    ? dynamicLocationData.DynamicLocation
                    : printableInfo.PrintableLocation;
                modifiedSize = dynamicLocationData.ApplyDynamicLocation
                                   ? dynamicLocationData.DynamicSize
                                   : new Size(printableInfo.PrintableSize.Width, 0);
                startIndex = 0;
                partRowCount = rowsCount > 0 ? dynamicTableExportInfo.FirstIterationDynamicRowsCount : 0;
            }
            else if (elementIterationState.IterationIndex == 1 && dynamicTableExportInfo.UseSecondPageAsFirst)
            {
                // Deferred start: the first slice actually drawn uses the additional-page location
                // and width, yet still starts at row 0.
                modifiedLocation = dynamicTable.PrintableLocationOnAdditionalPage;
                modifiedSize = new Size(dynamicTable.PrintableSizeOnAdditionalPage.Width, 0);
                startIndex = 0;
                partRowCount = rowsCount > 0 ? dynamicTableExportInfo.GetDynamicRowCountOnIteration(elementIterationState.IterationIndex) : 0;
            }
            else
            {
                // Later slices use the additional-page geometry and continue from the stored start
                // row. With separate static rows the export info decides whether the header
                // repeats. Otherwise the header repeats only when the table has header cells and
                // RepeatHeader is set.
                modifiedLocation = dynamicTable.PrintableLocationOnAdditionalPage;
                modifiedSize = new Size(dynamicTable.PrintableSizeOnAdditionalPage.Width, 0);
                startIndex = dynamicTableExportInfo.CurrentIterationStartRowIndex;
                partRowCount = rowsCount > 0 ? dynamicTableExportInfo.GetDynamicRowCountOnIteration(elementIterationState.IterationIndex) : 0;
                headerProcessingIsRequired = dynamicTable.AllowSeparateStaticRows ?
                    dynamicTableExportInfo.ExportHeaderRows(elementIterationState.IterationIndex) : headerProcessingIsRequired && dynamicTable.RepeatHeader;
            }
            //в результате получим точку начала печати таблицы
            Point location = new Point(modifiedLocation.X, modifiedLocation.Y);

            #region Создаем коллекцию профилей столбцов для шапки и подвала динамической таблицы

            // Built fresh on every slice from the dynamic columns' Width values, so header and
            // footer cells use the same column layout as the rows.
            StaticColumnCollection staticColumnCollection = new StaticColumnCollection();
            foreach (DynamicColumn dynamicColumn in dynamicTable.PrintableColumns)
            {
                StaticColumn column = new StaticColumn();
                //перенести значение ширины
                column.Width = dynamicColumn.Width;
                staticColumnCollection.Add(column);
            }
            #endregion

            #region Показать выгружаемые фиксированные строки заголовка таблицы

            if (headerProcessingIsRequired)
            {
                // The column map's font modification is shared with the rows. It is saved here,
                // zeroed when header font resizing is off, and restored once the header is built.
                double tempColumnModificationValue = columnMap.FontModificationValue;

                int headerRowsStartIndex = 0;
                int headerRowsCount = dynamicTable.HeaderRows.Count;
                double headerHeight = 0;

                // With separate static rows only the slice named by the export info is drawn, and
                // headerRowsCount then holds an end index, not a count. Example: start index 2
                // with two rows on this iteration draws rows 2 and 3. Indexes outside the header
                // rows add no height.
                if (dynamicTable.AllowSeparateStaticRows)
                {
                    headerRowsStartIndex = dynamicTableExportInfo.GetHeaderIterationStartRowIndex(elementIterationState.IterationIndex);
                    headerRowsCount = headerRowsStartIndex + dynamicTableExportInfo.GetHeaderRowCountOnIteration(elementIterationState.IterationIndex);
                    for (int i = headerRowsStartIndex; i < headerRowsCount; i++)
                    {
                        if (i >= 0 && i < dynamicTable.HeaderRows.Count)
                            headerHeight += dynamicTable.HeaderRows[i].PrintableHeight +
                                            headerRowsMap.GetModificationValue(i);
                    }
                }
                else
                {
                    // Otherwise every header row is drawn, and the height is the XAML header
                    // height plus the map's total modification.
                    headerHeight = dynamicTable.PrintableHeaderHeight + headerRowsMap.TotalModificationValue;
                }

                if (!dynamicTable.HeaderFontSizeChange)
                    columnMap.FontModificationValue = 0;

                StaticCellCollectionBuildingParams buildingParams =
                    new StaticCellCollectionBuildingParams();
                buildingParams.ParentPrintableElements = parentPrintableElements;
                buildingParams.StaticRows = dynamicTable.HeaderRows;
                buildingParams.StaticColumns = staticColumnCollection;
                buildingParams.TableColumnsMap = columnMap;
                buildingParams.TableRowsMap = headerRowsMap;
                buildingParams.StaticCellCollection = dynamicTable.HeaderCells;
                buildingParams.ShowBorder = dynamicTable.ShowBorder;
                buildingParams.Location = modifiedLocation;
                buildingParams.Size = modifiedSize;
                buildingParams.DataPath = dataPath;
                buildingParams.GlobalIterationState = globalIterationState;
                buildingParams.StartRowIndex = headerRowsStartIndex;
                buildingParams.LastRowIndex = headerRowsCount;
                // построить для него ячейки
                BuildStaticCellCollection(buildingParams, dataExtractor);

                // Dynamic rows start below the header. The growing height is used later to size
                // the outer box.
                modifiedLocation.Y += headerHeight;
                modifiedSize.Height += headerHeight;

                columnMap.FontModificationValue = tempColumnModificationValue;
            }

            #endregion
            #region Динамические строки

            // выгрузка динамических строк
            float totalModificationY = 0;
            
            // Rows are drawn only when this slice exports them and has a positive count. The count
            // is clipped so the slice never runs past the data. Example: 10 rows, start 8 and a
            // slice of 5 give 2 rows, indexes 8 and 9.
            if (exportDynamicRows && partRowCount > 0)
            {
                if (startIndex + partRowCount > rowsCount)
                {
                    partRowCount = rowsCount - startIndex;
                }
                if (partRowCount > 0)
                {
                    // The grid part for the whole slice is created first; each pass of the loop
                    // below fills one of its rows.
                    Grid table = PdfTableCreator.CreateDynamicTablePart(element, partRowCount, startIndex, modifiedLocation,
                                                                        modifiedSize, columnMap, rowMap);
                    int counter = 0;
                    while (counter < partRowCount)
                    {
                        // Each row binds its cells to the table path indexed by the absolute row
                        // number, not by the slice-local counter.
                        DataPath indexedDataPath = BoundToUtil.GetIndexedPath(dataPath, startIndex);
                        
                        //Здесь начинается построение строки динамической таблицы
                                               
                        float targetRowHeight = (float) (dynamicTable.PrintableDefaultRowHeight +
                                                rowMap.GetModificationValue(startIndex));
                        totalModificationY += targetRowHeight;

                        for (int i = 0; i < dynamicTable.PrintableColumns.Count; i++)
                        {
                            // Exposes the 1-based absolute row number to cell bindings. It is
                            // removed only once the whole table slice is finished.
                            dataExtractor.AddEnvironment("@TableRowIndex", (startIndex + 1).ToString());

                            float targetColumnWidth = (float) dynamicTable.PrintableColumns[i].PrintableWidth +
                                                      (float) columnMap.GetModificationValue(i);
                            // Carries the column delta, the row delta and the font change into the
                            // cell's contents as their text modification.
                            TextBoxDynamicModification dynamicModification = new TextBoxDynamicModification(
                                columnMap.GetModificationValue(i), rowMap.GetModificationValue(startIndex),
                                columnMap.FontModificationValue);

                            //ячейка будет построена с использованием модифицированных размеров ячейки
                            GridCell cell =
                                (GridCell)
                                PdfTableCellCreator.CreateDynamicTableCell(targetColumnWidth, targetRowHeight);

                            //в случае отсутствия рамки у динамической таблицы нужно скрыть рамку ячеек
                            if (!dynamicTable.ShowBorder)
                            {
                                cell.BorderWidth = 0;
                            }

                            DocEngineWpfContainer container = dynamicTable.GetCell(i);

                            // The template cell for column i is walked into the new cell's
                            // contents with the row's data path, so nested tables and controls
                            // inside a cell are emitted there.
                            ProcessLogicalTree(cell.Contents, container, indexedDataPath,
                                                 globalIterationState, dynamicModification, dataExtractor);

                            // If a nested grid in the cell reaches below the row, the row, this
                            // cell and the cells built later in this row take the new height.
                            // Earlier cells in the row keep theirs, and the difference is added to
                            // the running total. Example: row height 12 and a nested grid Top of
                            // 14 give 14.5, adding 2.5.
                            var lst = cell.Contents.OfType<Grid>().ToList();
                            if (lst.Any())
                            {
                                float maxTop = lst.Max(g => g.Top) + DynamicTableExtenderModifier;

                                if (targetRowHeight < maxTop)
                                {
                                    float rowHeightDelta = maxTop - targetRowHeight;

                                    table.Rows[counter].Height = maxTop;
                                    cell.Height = maxTop;
                                    targetRowHeight = maxTop;
                                    totalModificationY += rowHeightDelta;
                                }
                            }

                            GridRow row = (GridRow)table.Rows[counter];
                            row.Cells.Add(cell);
                        }
                        // Adds the row's height, including any growth, once per row after all its
                        // cells are built.
                        modifiedSize.Height += targetRowHeight;
                        //Здесь завершается построение строки динамической таблицы
                        counter++;
                        startIndex++;
                    }
                    //Передать расчитанную координату Y верхней границы текущей печатаемой страницы
                    table.Top = (float)modifiedLocation.Y + totalModificationY;
                    // Top was set to the header-adjusted Y plus all row heights. This is the same
                    // lower-edge placement the static cells use.
                    parentPrintableElements.Add(table);
                }
            }
            // Records this slice's clipped row count in the element state.
            elementIterationState.RealPreIterationLoadedRowsCount = partRowCount;
            #endregion
            #region Показать выгружаемые фиксированные строки подвала таблицы
            // With separate static rows the export info decides whether the footer is drawn.
            // Otherwise it is drawn only on the table's last iteration, and only when no enclosing
            // element still has iterations left.
            bool exportRowForStaticFooter = dynamicTable.AllowSeparateStaticRows ? dynamicTableExportInfo.ExportFooterRows(elementIterationState.IterationIndex) :
                elementIterationState.IsLastIteration() && !globalIterationState.HasHigherUncompletedElements;
            double footerHeight = 0;

            // The footer starts below the dynamic rows, including any growth caused by nested
            // grids.
            modifiedLocation.Y += totalModificationY;

            if (exportRowForStaticFooter)
            {
                if (dynamicTable.FooterCells != null)
                {
                    double tempColumnModificationValue = columnMap.FontModificationValue;
                    // The font modification is saved, zeroed and restored around the footer, as it
                    // was for the header.
                    if (!dynamicTable.FooterFontSizeChange)
                        columnMap.FontModificationValue = 0;
                    // As for the header, footerRowsCount becomes an end index when static rows are
                    // separate.
                    int footerRowsStartIndex = 0;
                    int footerRowsCount = dynamicTable.FooterRows.Count;
                    if (dynamicTable.AllowSeparateStaticRows)
                    {
                        footerRowsStartIndex = dynamicTableExportInfo.GetFooterIterationStartRowIndex(elementIterationState.IterationIndex);
                        footerRowsCount = footerRowsStartIndex + dynamicTableExportInfo.GetFooterRowCountOnIteration(elementIterationState.IterationIndex);
                        for (int i = footerRowsStartIndex; i < footerRowsCount; i++)
                        {
                            if (i >= 0 && i < dynamicTable.FooterRows.Count)
                                footerHeight += dynamicTable.FooterRows[i].PrintableHeight +
                                                footerRowsMap.GetModificationValue(i);
                        }
                    }
                    else
                    {
                        footerHeight = dynamicTable.PrintableFooterHeight + footerRowsMap.TotalModificationValue;
                    }

                    StaticCellCollectionBuildingParams buildingParams =
                        new StaticCellCollectionBuildingParams();
                    buildingParams.ParentPrintableElements = parentPrintableElements;
                    buildingParams.StaticRows = dynamicTable.FooterRows;
                    buildingParams.StaticColumns = staticColumnCollection;
                    buildingParams.TableColumnsMap = columnMap;
                    buildingParams.TableRowsMap = footerRowsMap;
                    buildingParams.StaticCellCollection = dynamicTable.FooterCells;
                    buildingParams.ShowBorder = dynamicTable.ShowBorder;
                    buildingParams.Location = modifiedLocation;
                    buildingParams.Size = modifiedSize;
                    buildingParams.DataPath = dataPath;
                    buildingParams.GlobalIterationState = globalIterationState;
                    buildingParams.StartRowIndex = footerRowsStartIndex;
                    buildingParams.LastRowIndex = footerRowsCount;
                    BuildStaticCellCollection(buildingParams, dataExtractor);

                    columnMap.FontModificationValue = tempColumnModificationValue;

                    modifiedSize.Height += footerHeight;
                }
                
                // The state is marked complete only on the final iteration and only when no
                // enclosing element is unfinished. The end point below the footer is recorded in
                // that case.
                if (dynamicTable.AllowSeparateStaticRows && dynamicTableExportInfo.IterationCount - 1 == elementIterationState.IterationIndex)
                {
                    elementIterationState.UnloadIsComplete = !globalIterationState.HasHigherUncompletedElements;
                    elementIterationState.LastIterationRowsEndPoint = new Point(modifiedLocation.X, modifiedLocation.Y + footerHeight);
                }
                else if (elementIterationState.IsLastIteration())
                {
                    elementIterationState.UnloadIsComplete = !globalIterationState.HasHigherUncompletedElements;
                    elementIterationState.LastIterationRowsEndPoint = new Point(modifiedLocation.X, modifiedLocation.Y + footerHeight);
                }
            }
            else
            {
                // Without a footer on this slice, the end point is the bottom of the rows, and it
                // is recorded on every such slice.
                if (elementIterationState.IsLastIteration())
                {
                    elementIterationState.UnloadIsComplete = !globalIterationState.HasHigherUncompletedElements;
                }
                elementIterationState.LastIterationRowsEndPoint = new Point(modifiedLocation.X, modifiedLocation.Y);
            }

            // The outer box starts at the slice's original location, before the header shift. It
            // spans the height gathered for header, rows and footer.
            if (dynamicTable.PrintableCommonBorderWidth > 0)
            {
                parentPrintableElements.Add(PdfRectangleCreator.CreateBorder(location, modifiedSize, BorderType.BOX, (float)dynamicTable.PrintableCommonBorderWidth));
            }

            
            // Runs only when the method reaches its end; the early returns above skip it. The
            // depth is reset to zero again for each page anyway.
            dataExtractor.RemoveEnvironment("@TableRowIndex");
            globalIterationState.DynamicTableMultiplicityLevel--;
            globalIterationState.ProcessOnlyRepeatableElements = processOnlyRepeatableElements;
            #endregion
        }
        

        /// <summary>
        /// Emits a static table as one grid per main cell through BuildStaticCellCollection, at the
        /// dynamic or XAML location, then an optional outer box. Both interfaces checked below are
        /// required, and a missing one throws.
        /// </summary>
        private void ProcessStaticTable(IList<IPrintableElement> parentPrintableElements,
            UIElement xamlControl, DataPath dataPath, GlobalIterationState globalIterationState,
            IElementDynamicLocationData dynamicLocationData, DataExtractor dataExtractor)
        {
            IStaticTable staticTable = xamlControl as IStaticTable;
            if (staticTable == null)
            {
                throw new Exception("Таблица не является IStaticTable.");
            }
            staticTable.TableAlreadyProcessed = true;
            IPrintableGeometryInfo geometryInfo = xamlControl as IPrintableGeometryInfo;
            if (geometryInfo == null)
            {
                throw new Exception("Таблица не поддерживает интерфейс IPrintableGeometryInfo");
            }
            Point location = dynamicLocationData.ApplyDynamicLocation ? dynamicLocationData.DynamicLocation : geometryInfo.PrintableLocation;
            StaticRowCollection rows = staticTable.PrintableRows;
            StaticColumnCollection columns = staticTable.PrintableColumns;
            
            // Unlike dynamic tables, the cache is reused whenever it is present, whatever the
            // path. Static rows use the header-row map of the container.
            TableMapsContainer tableMapsContainer = staticTable.TableMapsContainer as TableMapsContainer;

            TableColumnsMap columnMap;
            TableRowsMap rowMap;
            if (tableMapsContainer == null)
            {
                tableMapsContainer = new TableMapsContainer();
                if (staticTable.ColumnWidthChange)
                {
                    TableColumnWidthAnalyser tableColumnWidthAnalyser = new TableColumnWidthAnalyser(dataExtractor, PdfFontCreator);
                    tableColumnWidthAnalyser.CreateTableColumnsMap(tableMapsContainer, staticTable, dataPath);
                    columnMap = tableMapsContainer.GetColumnMap(dataPath.ToString());
                }
                else
                {
                    columnMap = new TableColumnsMap();
                }
                if (staticTable.RowHeightChange)
                {
                    TableRowHeightAnalyser tableRowHeightAnalyser = new TableRowHeightAnalyser(dataExtractor, PdfFontCreator);
                    tableRowHeightAnalyser.CreateTableRowsMap(tableMapsContainer, staticTable, dataPath, columnMap);
                    rowMap = tableMapsContainer.GetHeaderRowsMap(dataPath.ToString());
                }
                else
                {
                    rowMap = new TableRowsMap();
                }
                staticTable.TableMapsContainer = tableMapsContainer;
            }
            else
            {
                columnMap = tableMapsContainer.GetColumnMap(dataPath.ToString());
                rowMap = tableMapsContainer.GetHeaderRowsMap(dataPath.ToString());
            }

            StaticCellCollectionBuildingParams buildingParams =
                new StaticCellCollectionBuildingParams();
            buildingParams.ParentPrintableElements = parentPrintableElements;
            buildingParams.StaticRows = rows;
            buildingParams.StaticColumns = columns;
            buildingParams.TableColumnsMap = columnMap;
            buildingParams.TableRowsMap = rowMap;
            buildingParams.StaticCellCollection = staticTable.Cells;
            buildingParams.ShowBorder = staticTable.ShowBorder;
            buildingParams.Location = location;
            buildingParams.Size = geometryInfo.PrintableSize;
            buildingParams.DataPath = dataPath;
            buildingParams.GlobalIterationState = globalIterationState;

            BuildStaticCellCollection(buildingParams, dataExtractor);

            if (staticTable.PrintableCommonBorderWidth > 0)
            {
                double width = 0;
                double height = 0;
                // The box size sums only the rows' and columns' printable sizes, without the map
                // deltas added to the cells.
                foreach (StaticColumn column in staticTable.PrintableColumns)
                {
                    width += column.PrintableWidth;
                }
                foreach (StaticRow row in staticTable.PrintableRows)
                {
                    height += row.PrintableHeight;
                }
                // The border starts at the same location as the cells, including a dynamic
                // location applied above.
                IPrintableElement border = PdfRectangleCreator.CreateBorder(location, new Size(width, height), BorderType.BOX, (float)staticTable.PrintableCommonBorderWidth);
                parentPrintableElements.Add(border);
            }
            
        }

        /// <summary>
        /// Lays out rows from StartRowIndex up to, but not including, LastRowIndex, placing each
        /// cell at the running X and Y. Every main cell of a span becomes a separate one-cell grid,
        /// and cells covered by a span produce none of their own. Each main cell's contents are
        /// walked recursively, so nested controls land inside its grid.
        /// </summary>
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Метод считается сложным из-за большого количества обрабатываемых в нем полей")]
        private void BuildStaticCellCollection(
            StaticCellCollectionBuildingParams tableBuildingParams, DataExtractor dataExtractor)
        {
            // генерация матрицы
            bool[,] isMainCellMatrix = PdfColAndRowSpanInfoCreator.GetColAndRowSpanMatrix(tableBuildingParams.StaticCellCollection, tableBuildingParams.StaticColumns.Count, tableBuildingParams.StaticRows.Count);

            // если startrowindex = -1 - будет использоваться значение 0, иначе значение вне диапазона строк вызовет исключение
            // если lastrowindex = -1 - будет использоваться количество строк в таблице, иначе значение вне диапазона строк вызовет исключение
            int startRowIndex = tableBuildingParams.StartRowIndex == -1 ? 0 : tableBuildingParams.StartRowIndex;
            int lastRowIndex = tableBuildingParams.LastRowIndex == -1 ? tableBuildingParams.StaticRows.Count : tableBuildingParams.LastRowIndex;

            // Either bound may equal the row count, which for the start gives an empty loop. Any
            // value outside 0 to the row count throws.
            if (startRowIndex < 0 || startRowIndex > tableBuildingParams.StaticRows.Count)
            {
                throw new ArgumentOutOfRangeException(string.Format("startRowIndex = {0}", startRowIndex));
            }
            if (lastRowIndex < 0 || lastRowIndex > tableBuildingParams.StaticRows.Count)
            {
                throw new ArgumentOutOfRangeException(string.Format("lastRowIndex = {0}", lastRowIndex));
            }

            // установить начальное смещение y
            double currentY = tableBuildingParams.Location.Y;

            for (int i = startRowIndex; i < lastRowIndex; i++)
            {
                // X restarts at the table's left edge for each row. It advances by every column's
                // width plus its delta, whether or not that column holds a main cell.
                double currentX = tableBuildingParams.Location.X;

                for (int j = 0; j < tableBuildingParams.StaticColumns.Count; j++)
                {
                    StaticTableCell staticTableCell =
                        tableBuildingParams.StaticCellCollection.GetStaticCell(i, j);

                    // получить информацию о смещении для таблицы
                    Point locationInfo = new Point(currentX, currentY);

                    // получить информацию о смещении для колонки
                    currentX += tableBuildingParams.StaticColumns[j].PrintableWidth +
                                tableBuildingParams.TableColumnsMap.GetModificationValue(j);

                    // получить информацию о размерах для таблицы
                    Size sizeInfo = new Size();
                    // A main cell covers its ColSpan columns and RowSpan rows, clipped at the
                    // table's edges. Example: at column 1 with ColSpan 2, widths 40 and 60 and
                    // deltas 0 and 5 give a width of 105. At column 4 of five columns, ColSpan 3
                    // counts only column 4.
                    if (staticTableCell != null)
                    {
                        for (int spanIndex = 0; spanIndex < staticTableCell.ColSpan; spanIndex++)
                        {
                            if (j + spanIndex >= tableBuildingParams.StaticColumns.Count)
                            {
                                break;
                            }

                            sizeInfo.Width += tableBuildingParams.StaticColumns[j + spanIndex].PrintableWidth;
                            sizeInfo.Width += tableBuildingParams.TableColumnsMap.GetModificationValue(j + spanIndex);
                        }

                        for (int spanIndex = 0; spanIndex < staticTableCell.RowSpan; spanIndex++)
                        {
                            if (i + spanIndex >= tableBuildingParams.StaticRows.Count)
                            {
                                break;
                            }
                            
                            sizeInfo.Height += tableBuildingParams.StaticRows[i + spanIndex].PrintableHeight;
                            sizeInfo.Height += tableBuildingParams.TableRowsMap.GetModificationValue(i + spanIndex);
                        }
                        // The grid is given the Y of the cell's lower edge, that is its top plus
                        // its full spanned height.
                        locationInfo.Y += sizeInfo.Height;
                    }
                    else
                    {
                        // когда ячейка занята другой ячейкой

                        sizeInfo.Width = tableBuildingParams.StaticColumns[j].PrintableWidth;
                        sizeInfo.Width += tableBuildingParams.TableColumnsMap.GetModificationValue(j);

                        sizeInfo.Height = tableBuildingParams.StaticRows[i].PrintableHeight;
                        sizeInfo.Height += tableBuildingParams.TableRowsMap.GetModificationValue(i);

                        locationInfo.Y += sizeInfo.Height;
                    } 

                    // The matrix is indexed column first, then row. Only main slots produce
                    // output, and a main slot without a cell object still yields an empty grid
                    // with the default border width.
                    if (isMainCellMatrix[j, i])
                    {
                        // создать таблицу для каждой главной ячейки
                        Grid table = PdfTableCreator.CreateSimpleTable(locationInfo, sizeInfo);

                        // создать ячейку для накладки
                        float borderWidth = staticTableCell!= null ? (float)staticTableCell.PrintableBorderWidth : (float)LengthUnitHelper.WpfPixelsToPdfPixels(StaticTableCell.DefaultBorderWidth);

                        GridCell cell =
                            (GridCell)
                            PdfTableCellCreator.CreateStaticTableCell(table.ColumnDefinitions[0].Width,
                                                                      table.Rows[0].Height,
                                                                      borderWidth);

                        // если рамки не требуются, они нулевой ширины
                        if (!tableBuildingParams.ShowBorder)
                        {
                            cell.BorderWidth = 0;
                        }
                        // The contents receive only the deltas of the cell's top-left slot, not
                        // those of its whole span.
                        TextBoxDynamicModification dynamicModification = null;
                        if (tableBuildingParams.TableRowsMap != null && tableBuildingParams.TableColumnsMap != null)
                        {
                            dynamicModification =
                                new TextBoxDynamicModification(
                                    tableBuildingParams.TableColumnsMap.GetModificationValue(j),
                                    tableBuildingParams.TableRowsMap.GetModificationValue(i),
                                    tableBuildingParams.TableColumnsMap.FontModificationValue);
                        }
                        if (staticTableCell != null)
                        {
                            ProcessLogicalTree(cell.Contents, staticTableCell, tableBuildingParams.DataPath,
                                   tableBuildingParams.GlobalIterationState, dynamicModification, dataExtractor);
                        }
                        GridRow row = (GridRow)table.Rows[0];
                        row.Cells.Add(cell);

                        tableBuildingParams.ParentPrintableElements.Add(table);
                    }
                }
                // смещение для задания следующего начального значения oy
                currentY += tableBuildingParams.StaticRows[i].PrintableHeight +
                            tableBuildingParams.TableRowsMap.GetModificationValue(i);
            }
        }

        /// <summary>
        /// Обработка контейнера
        /// </summary>
        /// <param name="parentPrintableElements"> </param>
        /// <param name="container"> </param>
        /// <param name="dataPath"> </param>
        /// <param name="globalIterationState"> </param>
        /// <param name="dynamicLocationData"> </param>
        /// <param name="dataExtractor"> </param>
        private void ProcessContainer(IList<IPrintableElement> parentPrintableElements, DocEngineWpfContainer container, DataPath dataPath, GlobalIterationState globalIterationState, IElementDynamicLocationData dynamicLocationData, DataExtractor dataExtractor)
        {
            // Marked processed before the size check, so a container rejected for zero size still
            // counts as handled.
            container.ElementAlreadyProcessed = true;
            dataPath = BoundToUtil.GetCombinedDataPath(container, dataPath);
            IPrintableGeometryInfo printableInfo = container;
            Point modifiedLocation = dynamicLocationData.ApplyDynamicLocation ? dynamicLocationData.DynamicLocation : printableInfo.PrintableLocation;
            // A zero width or height records an error and emits nothing, not even the children.
            if (container.PrintableSize.Width == 0 || container.PrintableSize.Height == 0)
            {
                ErrorRegistry.RegisterError("Ошибка разметки контейнера",
                                            "Ширина и высота контейнера должны быть больше 0. Печатный элемент не может быть экспортирован.",
                                            "Печатный элемент: Container, атрибут: XSize");
                return;
            }
            Grid table = PdfTableCreator.CreateContainer(modifiedLocation, container.PrintableSize);
            GridRow row = (GridRow)table.Rows[0];
            GridCell cell = (GridCell)row.Cells[0];
            
            //выгрузка в контейнер
            ProcessLogicalTree(cell.Contents, container, dataPath, globalIterationState, null, dataExtractor);
            // выгрузка контейнера в печатную страницу
            switch (container.Orientation)
            {
                // Vertical leaves the grid as built. Horizontal rotates it by 90 degrees and adds
                // one unit of height. VerticalReverce keeps no rotation and moves Top down by the
                // container's height.
                case Orientation.Vertical:
                    break;
                case Orientation.Horizontal:
                    table.RotationDegree = 90;
                    table.Height += 1;
                    break;
                case Orientation.VerticalReverce:
                    table.RotationDegree = 0;
                    table.Top += (float)container.PrintableSize.Height;
                    break;
            }

            parentPrintableElements.Add(table);
        }
    }
}
