/*
 * Computes the position, and for tables the size, of a flexibly placed element for one iteration.
 * The predecessor is named by the element and must be a DynamicTable. It is found by Name in the
 * logical tree of the controls. Its BoundTo, joined to the parent data path, serves with its name
 * as a key into the GlobalIterationState. From that key comes the end point of the rows the
 * predecessor printed in its last iteration. When no predecessor can be resolved, an error is
 * registered and error location data is returned. Container bounds stay NaN until
 * SetContainerMaxCoords sets them. While they are NaN, DefineLocation uses the element's own
 * location area instead.
 */
using System.Windows;

using RalleTro.WELTERIX.DocEngine.Transformation.PDF.WpfControls;
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage2.DynamicTable;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage2.DynamicLocation
{
    //Вычисление динамических координат ДЛЯ КОНКРЕТНОЙ ИТЕРАЦИИ на основе 
    //1. динамической таблицы-предшественника, если таковой задан 
    //2. состояния текущего дополнительного контейнера, если предшественник не задан
    class DynamicLocationQualifier
    {
        private const string possibleErrorTitle = "Ошибка определения динамических координат элемента";

        private ErrorRegistry _errorRegistry;

        //Координаты дополнительного контейнера
        private double _maxYCoord;
        /// <summary>
        /// NaN means no additional container is set. DefineLocation then takes the limit from the
        /// element's location area.
        /// </summary>
        private double _minYCoord;
        private double _minXCoord;

        internal DynamicLocationQualifier(ErrorRegistry errorRegistry)
        {
            _errorRegistry = errorRegistry;
            // Starts with no container, so every bound is NaN until SetContainerMaxCoords is
            // called.
            ClearContainerMaxCoords();
        }

        private ErrorRegistry ErrorRegistry
        {
            get { return _errorRegistry; }
        }

        internal double MaxYCoord
        {
            get { return _maxYCoord; }
        }

        internal double MinYCoord
        {
            get { return _minYCoord; }
        }

        internal double MinXCoord
        {
            get { return _minXCoord; }
        }

        /// <summary>
        /// Resets all bounds to NaN, which sends DefineLocation back to the element's own location
        /// area.
        /// </summary>
        internal void ClearContainerMaxCoords()
        {
            _maxYCoord = double.NaN;
            _minYCoord = double.NaN;
            _minXCoord = double.NaN;
        }

        /// <summary>
        /// For a vertical container at Y=100 with height 500, the max Y is 100+500-1=599 and the
        /// min Y is 100. For a horizontal one, X is used instead, giving max X+height-1 and min
        /// X+1. The min X bound is not changed here.
        /// </summary>
        internal void SetContainerMaxCoords(DocEngineWpfContainer container)
        {
            IPrintableGeometryInfo printableContainer = container;
            _maxYCoord = container.Orientation == Orientation.Vertical ? printableContainer.PrintableLocation.Y + printableContainer.PrintableSize.Height - 1
                                                                : printableContainer.PrintableLocation.X + printableContainer.PrintableSize.Height - 1;
            _minYCoord = container.Orientation == Orientation.Vertical ? printableContainer.PrintableLocation.Y : printableContainer.PrintableLocation.X + 1;
        }

        /// <summary>
        /// Returns false when the predecessor cannot be resolved or has no iteration state. It
        /// returns true only when the predecessor reports its unload as complete.
        /// </summary>
        internal bool PredesessorIsUnloaded(DynamicLocatoionQuilifierParameters parameters)
        {
            ElementIterationState predecessorIterationState = GetPredesessorIterationState(parameters);

            if (predecessorIterationState == null)
                return false;

            return predecessorIterationState.UnloadIsComplete;
        }

        /// <summary>
        /// Starts from the point where the predecessor's last iteration rows ended. When the
        /// predecessor cannot be resolved, the result is error data with ApplyDynamicLocation
        /// false.
        /// </summary>
        internal IElementDynamicLocationData GetDynamicLocationData(DynamicLocatoionQuilifierParameters parameters)
        {
            ElementIterationState predecessorIterationState = GetPredesessorIterationState(parameters);

            if (predecessorIterationState == null)
                return GetErrorDynamicLocationData();

            Point lastIterationRowsEndPoint = predecessorIterationState.LastIterationRowsEndPoint;

            return DefineLocation(lastIterationRowsEndPoint, parameters.FlexibleLocationInfo);
        }

        /// <summary>
        /// Only Error is set. The location, the size and every other flag keep their defaults, so
        /// ApplyDynamicLocation is false.
        /// </summary>
        internal IElementDynamicLocationData GetErrorDynamicLocationData()
        {
            return new ElementDynamicLocationData(true);
        }

        /// <summary>
        /// All defaults: no error, no new page, and ApplyDynamicLocation false.
        /// </summary>
        internal IElementDynamicLocationData GetEmptyDynamicLocationData()
        {
            return new ElementDynamicLocationData();
        }

        /// <summary>
        /// The new Y is the predecessor's end Y plus the element's displacement height. The limit
        /// is the container max Y, or else the area max Y minus the element height. Example: end Y
        /// 700, displacement 20, area max 800, height 100. The new Y is 720 and the limit is 700,
        /// so a non-table element moves to a new page at the min Y.
        /// </summary>
        private IElementDynamicLocationData DefineLocation(Point predesessorLastPoint, IFlexibleLocationInfo flexibleLocationInfo)
        {
            Point locationAreaMaxPoint = new Point();
            locationAreaMaxPoint.X = !double.IsNaN(MinXCoord) ? MinXCoord : flexibleLocationInfo.WpfControlLocationArea.MinXCoord - flexibleLocationInfo.PrintableSize.Width;
            locationAreaMaxPoint.Y = !double.IsNaN(MaxYCoord) ? MaxYCoord : flexibleLocationInfo.WpfControlLocationArea.MaxYCoord - flexibleLocationInfo.PrintableSize.Height;

            Point locationAreaMinPoint = new Point();
            locationAreaMinPoint.Y = !double.IsNaN(MinYCoord) ? MinYCoord : flexibleLocationInfo.WpfControlLocationArea.MinYCoord;

            bool createAdditionalPage = false;

            Point dynamicLocationPoint = new Point();
            dynamicLocationPoint.X = flexibleLocationInfo.PrintableLocation.X;
            dynamicLocationPoint.Y = flexibleLocationInfo.PrintableDisplacementDR.Height + predesessorLastPoint.Y;

            // Only non-table elements are moved here. Tables decide on a new page below, from the
            // height left inside their own bounds.
            if (dynamicLocationPoint.Y >= locationAreaMaxPoint.Y)
            {
                //Неудовлетворительная координата - создание новой страницы
                //Точка сдвига - новая страницы
                if (!(flexibleLocationInfo is IDynamicTable))
                {
                    createAdditionalPage = true;
                    dynamicLocationPoint.Y = locationAreaMinPoint.Y;
                }
            }

            Size dynamicSize = new Size(0, 0);
            // The residual height is the table bottom minus the new Y. Example: a table at Y=100
            // with height 600 has its bottom at 700. A new Y of 650 leaves 50, so the table keeps
            // its width with height 50 on this page. A new Y of 720 leaves -20, so the table uses
            // the size and location given for the additional page.
            if (flexibleLocationInfo is IDynamicTable)
            {
                Size tableSize = (flexibleLocationInfo as IPrintableGeometryInfo).PrintableSize;
                Point tableLocation = (flexibleLocationInfo as IPrintableGeometryInfo).PrintableLocation;
                double tableBottom = tableLocation.Y + tableSize.Height;
                double residualHeight = tableBottom - dynamicLocationPoint.Y;

                if (residualHeight <= 0)
                {
                    createAdditionalPage = true;
                    dynamicSize = (flexibleLocationInfo as IDynamicTable).PrintableSizeOnAdditionalPage;
                    dynamicLocationPoint.X = (flexibleLocationInfo as IDynamicTable).PrintableLocationOnAdditionalPage.X;
                    dynamicLocationPoint.Y = (flexibleLocationInfo as IDynamicTable).PrintableLocationOnAdditionalPage.Y;
                }
                else
                {
                    createAdditionalPage = false;
                    dynamicSize = new Size(tableSize.Width, residualHeight);
                }
            }

            // Every computed result sets ApplyDynamicLocation. For non-table elements the size
            // stays 0×0.
            return new ElementDynamicLocationData(dynamicLocationPoint.X, dynamicLocationPoint.Y, createAdditionalPage, true, dynamicSize);
        }

        /// <summary>
        /// Registers an error and returns null when the name matches no control or the control is
        /// not a DynamicTable. Otherwise it returns the table's BoundTo.
        /// </summary>
        private string GetPredesessorDataPath(DependencyObject control, string predesessorName)
        {
            DependencyObject predesessor = FindWpfControl(control, predesessorName);

            if (predesessor == null)
            {
                ErrorRegistry.RegisterError(possibleErrorTitle, "Определяющий элемент с указанными именем не существует", predesessorName);
                return null;
            }
            if (!(predesessor is IDynamicTable))
            {
                ErrorRegistry.RegisterError(possibleErrorTitle, "Определяющм элементом для элемента с динамическими координатами может быть только DynamicTable", predesessorName);
                return null;
            }

            return (predesessor as IPrintableBindingInfo).BoundTo;
        }

        /// <summary>
        /// Depth-first search of the logical tree. Each child is checked by Name, then its subtree
        /// is searched before the next sibling, and the first match is returned. Children that are
        /// not DependencyObjects are skipped. A null root or an empty name gives null.
        /// </summary>
        private DependencyObject FindWpfControl(DependencyObject control, string predesessorName)
        {
            if (control == null)
                return null;

            if (string.IsNullOrEmpty(predesessorName))
                return null;

            DependencyObject predessor = null;
            var children = LogicalTreeHelper.GetChildren(control);
            foreach (object childItem in children)
            {
                DependencyObject child = childItem as DependencyObject;
                if (child == null)
                    continue;

                if ((child.GetValue(FrameworkElement.NameProperty) as string) == predesessorName)
                    return child;

                predessor = FindWpfControl(child, predesessorName);
                if (predessor != null)
                    break;
            }
            return predessor;
        }

        /// <summary>
        /// The state is keyed by the predecessor name and its combined data path text. The same
        /// table under different parent paths therefore has separate iteration states.
        /// </summary>
        private ElementIterationState GetPredesessorIterationState(DynamicLocatoionQuilifierParameters parameters)
        {
            string predecessorPath = GetPredesessorDataPath(parameters.ControlTreeRoot, parameters.FlexibleLocationInfo.Predecessor);
            if (string.IsNullOrEmpty(predecessorPath))
                return null;

            DataPath predecessorDataPath = BoundToUtil.GetCombinedDataPath(predecessorPath, parameters.ParentDataPath);

            return parameters.GlobalIterationState.GetElementIterationState(parameters.FlexibleLocationInfo.Predecessor, predecessorDataPath.ToString());
        }

        /// <summary>
        /// Read-only bundle of the inputs that both public lookups need.
        /// </summary>
        internal class DynamicLocatoionQuilifierParameters
        {
            IFlexibleLocationInfo _flexibleLocationInfo;
            DependencyObject _controlTreeRoot;
            GlobalIterationState _globalIterationState;
            DataPath _parentDataPath;

            internal DynamicLocatoionQuilifierParameters(IFlexibleLocationInfo flexibleLocationInfo, DependencyObject controlTreeRoot, GlobalIterationState globalIterationState, DataPath parentDataPath)
            {
                _flexibleLocationInfo = flexibleLocationInfo;
                _controlTreeRoot = controlTreeRoot;
                _globalIterationState = globalIterationState;
                _parentDataPath = parentDataPath;
            }

            internal IFlexibleLocationInfo FlexibleLocationInfo
            {
                get { return _flexibleLocationInfo; }
            }

            internal DependencyObject ControlTreeRoot
            {
                get { return _controlTreeRoot; }
            }

            internal GlobalIterationState GlobalIterationState
            {
                get { return _globalIterationState; }
            }

            internal DataPath ParentDataPath
            {
                get { return _parentDataPath; }
            }
        }
    }

    /// <summary>
    /// Result of one location computation. All values are fixed at construction except
    /// PageAlreadyAdded.
    /// </summary>
    class ElementDynamicLocationData : IElementDynamicLocationData
    {
        private readonly Size _dynamicSize;
        private readonly Point _dynamicLocation;
        private readonly bool _createAdditionalPage;
        private readonly bool _applyDynamicLocation;
        private readonly bool _error;
        internal ElementDynamicLocationData()
        {
        }

        internal ElementDynamicLocationData(double dynamicX, double dynamicY, bool createAdditionalPage, bool applyDynamicLocation, Size dynamicSize)
        {
            _dynamicLocation = new Point(dynamicX, dynamicY);
            _createAdditionalPage = createAdditionalPage;
            _applyDynamicLocation = applyDynamicLocation;
            _dynamicSize = dynamicSize;
        }

        internal ElementDynamicLocationData(bool error)
        {
            _error = error;
        }
        public Size DynamicSize
        {
            get { return _dynamicSize; }
        }

        public Point DynamicLocation
        {
            get { return _dynamicLocation; }
        }

        public bool CreateAdditionalPage
        {
            get { return _createAdditionalPage; }
        }
        /// <summary>
        /// The only settable member. It is never set in this code and starts as false.
        /// </summary>
        public bool PageAlreadyAdded { get; set; }
        public bool ApplyDynamicLocation
        {
            get { return _applyDynamicLocation; }
        }
        public bool Error
        {
            get { return _error; }
        }
    }
}
