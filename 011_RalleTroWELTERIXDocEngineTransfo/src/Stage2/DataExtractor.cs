/*
 * Reads values for printable elements from an XmlRepresentation, given a binding string and the
 * data path of the parent element. DataExtractor decides how to read each binding string. If the
 * TransformationContext sees an ExLang expression in it, the string is evaluated. Otherwise it is
 * parsed as a DataPath, a relative path is joined to the parent path, and the node value is read.
 * The context is created once and then reused, so variables added with AddEnvironment affect every
 * later evaluation until they are removed. BoundToUtil resolves binding strings and iteration
 * indexes into paths. AsidedWpfControls collects controls whose page position does not follow the
 * main print flow, together with what is needed to print them later.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

using RalleTro.WELTERIX.DocEngine;
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.WpfControls;
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.PrintableModel;
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage2.DynamicTable;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage2
{
    using RalleTro.WELTERIX.DocEngine.ExLang;

    class DataExtractor
    {
        readonly IExpressionFactory _expressionFactory;
        readonly XmlRepresentation _xmlRepresentation;

        /// <summary>
        /// Created on first use and then kept, so environment variables and evaluations share one
        /// context for the life of this extractor.
        /// </summary>
        TransformationContext _transformationContext;
        NsiDataExtractor _nsiDataExtractor;

        internal DataExtractor(IExpressionFactory expressionFactory, XmlRepresentation xmlRepresentation)
        {
            _expressionFactory = expressionFactory;
            _xmlRepresentation = xmlRepresentation;
        }

        //Источник данных
        internal XmlRepresentation XmlRepresentation
        {
            get { return _xmlRepresentation; }
        }
        /// <summary>
        /// Lazily builds the context from the injected expression factory. Every evaluation,
        /// expression check and environment change goes through this single instance.
        /// </summary>
        private TransformationContext TransformationContext
        {
            get
            {
                if (_transformationContext == null)
                {
                    _transformationContext = new TransformationContext(_expressionFactory);
                }
                return _transformationContext;
            }
        }
        /// <summary>
        /// Created on first use by GetValueFromNSI; until then no NSI extractor exists.
        /// </summary>
        private NsiDataExtractor NsiDataExtractor
        {
            get
            {
                if (_nsiDataExtractor == null)
                    _nsiDataExtractor = new NsiDataExtractor();
                return _nsiDataExtractor;
            }
        }
        /// <summary>
        /// The variable stays in the shared environment and is visible to every later expression
        /// evaluation until RemoveEnvironment unsets it.
        /// </summary>
        internal void AddEnvironment(string variable, string value)
        {
            TransformationContext.Environment.SetValue(variable, value);
        }
        internal void RemoveEnvironment(string variable)
        {
            TransformationContext.Environment.UnsetValue(variable);
        }

        /// <summary>
        /// Picks one of two routes for the binding string. An ExLang expression is evaluated
        /// against the parent path. A plain path is resolved and read through GetString. The result
        /// is an empty string when no path results.
        /// </summary>
        internal string GetValue(string boundToValue, DataPath parentDataPath)
        {
            if (XmlRepresentation == null)
                throw new System.Exception("Источник данных XmlRepresentation содержит пустое значение");

            if (TransformationContext.ExpressionEvaluationNeeded(boundToValue))
            {
                try
                {
                    // Single quotes are turned into double quotes before evaluation, so
                    // expressions built in code, such as the one in PathExists, can quote their
                    // string literals with single quotes.
                    return TransformationContext.EvaluateExpressions(XmlRepresentation, boundToValue.Replace("'", "\""), parentDataPath);
                }
                catch (System.Exception ex)
                {
                    // The new exception takes ex.InnerException as its cause, not ex itself.
                    throw new System.Exception("Ошибка выражения ExLang", ex.InnerException);
                }
            }
            else
            {
                DataPath dataPath = null;
                try
                {
                    // Relative binding paths are joined to the parent path here. Absolute ones are
                    // used as parsed.
                    dataPath = BoundToUtil.GetCombinedDataPath(boundToValue, parentDataPath);
                }
                catch (System.Exception ex)
                {
                    throw new System.Exception("Ошибка комбинирования пути DataPath", ex);
                }

                if (dataPath != null)
                    return GetString(dataPath);

                return "";
            }
        }

        /// <summary>
        /// A null value from the representation is turned into an empty string, so callers of this
        /// method and of the path route in GetValue never receive null.
        /// </summary>
        internal string GetString(DataPath dataPath)
        {
            if (XmlRepresentation == null)
                throw new System.Exception("Источник данных XmlRepresentation содержит пустое значение");

            string value = XmlRepresentation.GetValue(dataPath);

            if (value == null)
                return "";

            return value;
        }

        internal int GetChildCount(DataPath dataPath)
        {
            if (XmlRepresentation == null)
                throw new System.Exception("Источник данных XmlRepresentation содержит пустое значение");

            return XmlRepresentation.GetChildCount(dataPath);
        }

        /// <summary>
        /// Uses the same test as GetValue, so a caller can tell in advance whether GetValue will
        /// evaluate the string or treat it as a path.
        /// </summary>
        internal bool IsExLangExpression(string boundToValue)
        {
            if (XmlRepresentation == null)
                throw new System.Exception("Источник данных XmlRepresentation содержит пустое значение");

            return TransformationContext.ExpressionEvaluationNeeded(boundToValue);
        }

        /// <summary>
        /// Builds an ExLang conditional around ПутьСуществует with the path quoted in single quotes
        /// and evaluates it from the root. The expression yields the text true or false, which
        /// Convert.ToBoolean parses.
        /// </summary>
        internal bool PathExists(DataPath absoluteDataPath)
        {
            string boundTo = @"${{Если(ПутьСуществует('" + absoluteDataPath.ToString() + "'),'true','false')}}";

            string ifPathExists = GetValue(boundTo, DataPath.RootPath);

            return Convert.ToBoolean(ifPathExists);
        }

        /// <summary>
        /// A null or empty condition means the section is exported. Otherwise the condition is
        /// evaluated against basePath, or against the root when basePath is null. A result other
        /// than a text Convert.ToBoolean accepts, such as true or False, raises the export error.
        /// </summary>
        internal bool ExportSection(string value, DataPath basePath = null)
        {
            if (string.IsNullOrEmpty(value))
                return true;
            string sectionValue = GetValue(value,basePath == null ? DataPath.RootPath : basePath);
            try
            {
                return Convert.ToBoolean(sectionValue);
            }
            catch
            {
                throw new Exception("Ошибка определения признака экспорта раздела. Результат вычисления выражения не может быть приведен к типу bool");
            }
           
        }

        /// <summary>
        /// Returns null, with no lookup, when no NSI provider is available or the data value is
        /// empty. Otherwise the value is looked up through the binding.
        /// </summary>
        internal string GetValueFromNSI(string nsiBinding, string dataValue)
        {
            if (!NsiDataExtractor.NsiProviderExists)
                return null;

            if (string.IsNullOrEmpty(dataValue))
                return null;

            return NsiDataExtractor.GetTextValue(nsiBinding, dataValue);
        }
    }

    /// <summary>
    /// Helpers that turn binding strings, bound elements and iteration numbers into data paths.
    /// </summary>
    static class BoundToUtil
    {
        /// <summary>
        /// An absolute BoundTo is returned as parsed. A relative one is joined to the parent, which
        /// is cast to AbsoluteDataPath for the join.
        /// </summary>
        internal static DataPath GetCombinedDataPath(IPrintableBindingInfo printableBindingInfo, DataPath dataPath)
        {
            DataPath combinedDataPath = DataPath.Parse(printableBindingInfo.BoundTo);

            if (combinedDataPath.Relative)
                combinedDataPath = DataPath.Combine(dataPath as AbsoluteDataPath, combinedDataPath as RelativeDataPath);

            return combinedDataPath;
        }

        internal static DataPath GetCombinedDataPath(string elementBoundTo, DataPath dataPath)
        {
            DataPath combinedDataPath = DataPath.Parse(elementBoundTo);

            if (combinedDataPath.Relative)
                combinedDataPath = DataPath.Combine(dataPath as AbsoluteDataPath, combinedDataPath as RelativeDataPath);

            return combinedDataPath;
        }

        /// <summary>
        /// An element that has no binding info, or whose BoundTo is empty, gets the parent path
        /// back unchanged. Only elements with a non-empty BoundTo get a path of their own.
        /// </summary>
        internal static DataPath GetCombinedDataPath(UIElement element, DataPath dataPath)
        {
            DataPath combinedDataPath = dataPath;
            if (element is IPrintableBindingInfo)
            {
                IPrintableBindingInfo printableBindingInfo = element as IPrintableBindingInfo;
                if (!String.IsNullOrEmpty(printableBindingInfo.BoundTo))
                {
                    combinedDataPath = GetCombinedDataPath(printableBindingInfo, dataPath);
                }
            }

            return combinedDataPath;
        }

        /// <summary>
        /// Negative iterations mean no indexing and return the path unchanged. For iteration 2, the
        /// indexed segment from CreateIndexedPath(2) is appended to the absolute path.
        /// </summary>
        internal static DataPath GetIndexedPath(DataPath dataPath, int iteration)
        {
            if (iteration > -1)
                dataPath = DataPath.Combine(dataPath as AbsoluteDataPath, DataPath.CreateIndexedPath(iteration));

            return dataPath;
        }

        /// <summary>
        /// Elements without binding info give an empty string. For the others, BoundTo is returned
        /// as it is.
        /// </summary>
        internal static string GetBoundtoValue(UIElement element)
        {
            IPrintableBindingInfo bindingInfo = element as IPrintableBindingInfo;

            if (bindingInfo == null)
                return "";
            return bindingInfo.BoundTo;
        }
    }

    //Элементы с независимым от основного потока печати положением на странице
    class AsidedWpfControls
    {
        /// <summary>
        /// Stores everything needed to place and fill the control later: its host page, parent path
        /// and extractor, plus optional parent elements, dynamic size change and dynamic location.
        /// Descriptors are kept in the order they are added.
        /// </summary>
        internal void AddWpfControl(DocEnginePrintableWpfControl wpfControl, int pageNumber, DataPath parentDataPath, DataExtractor dataExtractor, IList<IPrintableElement> parentElements = null, 
                                    TableDimensions.TextBoxDynamicModification dynamicModification = null, DynamicLocation.IElementDynamicLocationData dynamicLocationData = null)
        {
            AsidedWpfControlDescriptor asidedWpfControlDescriptor = new AsidedWpfControlDescriptor();
            asidedWpfControlDescriptor.HostPageNumber = pageNumber;
            asidedWpfControlDescriptor.WpfControl = wpfControl;
            asidedWpfControlDescriptor.ParentDataPath = parentDataPath;
            asidedWpfControlDescriptor.ParentElements = parentElements;
            asidedWpfControlDescriptor.DynamicModification = dynamicModification;
            asidedWpfControlDescriptor.DynamicLocationData = dynamicLocationData;
            asidedWpfControlDescriptor.DataExtractor = dataExtractor;
            _asidedWPFControls.Add(asidedWpfControlDescriptor);
        }

        /// <summary>
        /// Returns the stored list itself, not a copy, so changes made by callers are seen by this
        /// object.
        /// </summary>
        internal List<AsidedWpfControlDescriptor> WpfControlsList
        {
            get { return _asidedWPFControls; }
        }

        List<AsidedWpfControlDescriptor> _asidedWPFControls = new List<AsidedWpfControlDescriptor>();

    }
}
