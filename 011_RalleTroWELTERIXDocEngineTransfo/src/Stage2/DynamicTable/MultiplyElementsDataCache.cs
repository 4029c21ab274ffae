/*
 * Keeps iteration states of repeatable elements in a two-level map, keyed first by element guid
 * and then by data path, so one element can hold a separate state for each data path it is output
 * for. AddElement creates and registers states. The lookup methods return a state or report
 * whether one is present. The multiplicity-level methods scan every state to find, or drop, those
 * belonging to one level. GlobalIterationState owns an instance and forwards its calls here.
 */
namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage2.DynamicTable
{
    using System.Collections.Generic;
    using System.Windows;

    /// <summary>
    /// Класс, содержит данные об iteration-полях.
    /// Кэш для ф-ции DynamicMultiply
    /// </summary>
    internal class MultiplyElementsDataCache
    {
        /// <summary>
        /// Список данных об iteration-полях.
        /// </summary>
        private readonly Dictionary<string, Dictionary<string, ElementIterationState>>
            _multiplyElementsDataCache = new Dictionary
            <string, Dictionary<string, ElementIterationState>>();

        /// <summary>
        /// Creates a fresh state for the guid/path pair and returns it for the caller to fill in.
        /// Adding the same path twice under one guid makes Dictionary.Add throw ArgumentException.
        /// </summary>
        internal ElementIterationState AddElement(string elementGuid, string elementDataPath)
        {
            ElementIterationState elementIterationState = new ElementIterationState();
            elementIterationState.ElementGuide = elementGuid;
            elementIterationState.ElementPath = elementDataPath;
            if (_multiplyElementsDataCache.ContainsKey(elementGuid))
            {
                _multiplyElementsDataCache[elementGuid].Add(elementDataPath, elementIterationState);
            }
            else
            {
                // This is the first path for this guid, so the inner map is created and registered
                // before the state is added to it.
                Dictionary<string, ElementIterationState> elementsInIterations =
                    new Dictionary<string, ElementIterationState>();
                _multiplyElementsDataCache.Add(elementGuid, elementsInIterations);
                elementsInIterations.Add(elementDataPath, elementIterationState);
            }
            return elementIterationState;
        }

        /// <summary>
        /// Returns null when either the guid or the path is unknown, so callers can test for an
        /// unregistered pair without catching exceptions.
        /// </summary>
        internal ElementIterationState GetElementIterationState(string elementGuid, string elementDataPath)
        {
            if (_multiplyElementsDataCache.ContainsKey(elementGuid))
            {
                if (_multiplyElementsDataCache[elementGuid].ContainsKey(elementDataPath))
                {
                    return _multiplyElementsDataCache[elementGuid][elementDataPath];
                }
                return null;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Scans every state of every group, so the cost grows with the total number of states.
        /// Always returns a new list, which is empty when nothing matches.
        /// </summary>
        internal List<ElementIterationState> GetElementsByMultiplicityLevel(int iterationMultiplicityLevel)
        {
            var elements = new List<ElementIterationState>();
            foreach (Dictionary<string, ElementIterationState> dict in _multiplyElementsDataCache.Values)
            {
                foreach (ElementIterationState el in dict.Values)
                {
                    if (el.IterationMultiplicityLevel == iterationMultiplicityLevel)
                    {
                        elements.Add(el);
                    }
                }
            }
            return elements;
        }

        internal void RemoveElementsIterationState(int iterationMultiplicityLevel)
        {
            // The matches are collected into a separate list first, so removing groups from the
            // dictionary below does not disturb this enumeration.
            var elements = GetElementsByMultiplicityLevel(iterationMultiplicityLevel);
            foreach (ElementIterationState state in elements)
            {
                // Clears the WPF Name of the element's control before its cache entry is removed.
                state.WpfMultipleControl.SetValue(FrameworkElement.NameProperty, "");
                // Removes the whole guid group. This also drops states of the same guid stored
                // under other data paths, whatever their level.
                _multiplyElementsDataCache.Remove(state.ElementGuide);
            }
        }

        /// <summary>
        /// True only when the guid is present and its inner map is non-null and holds at least one
        /// state.
        /// </summary>
        internal bool GroupExists(string elementGuid)
        {
            if (_multiplyElementsDataCache.ContainsKey(elementGuid))
            {
                if (_multiplyElementsDataCache[elementGuid] != null)
                {
                    if (_multiplyElementsDataCache[elementGuid].Count > 0)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        internal bool ElementExists(string elementGuid, string elementDataPath)
        {

            // GroupExists is evaluated first, and && short-circuits, so the indexer runs only for
            // a known guid. A missing guid returns false instead of throwing KeyNotFoundException.
            return GroupExists(elementGuid) && _multiplyElementsDataCache[elementGuid].ContainsKey(elementDataPath);
        }
    }
}
