/*
 * Tracks output iteration by multiplicity level: the current level selects which cached element
 * states the iteration operations act on. Callers set the level with SetMultiplicityLevel. While
 * DoNextIteration holds, they advance every element of that level with
 * IncreaseLastElementsIterationIndex. They step back out with DecreaseMultiplicityLevel, which
 * also advances the enclosing level. The element states live in the shared
 * MultiplyElementsDataCache, and most methods here simply forward to it.
 */
using System.Collections.Generic;
using System.Linq;
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage2.DynamicTable;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage2
{
    /// <summary>
    /// Глобальное состояние вывода.
    /// </summary>
    internal class GlobalIterationState
    {
        /// <summary>
        /// Single cache for every element state; all lookups and level scans below go through it.
        /// </summary>
        internal MultiplyElementsDataCache MultiplyElementsDataCache = new MultiplyElementsDataCache();

        /// <summary>
        /// Текущий уровень крнатной вывода. Растет по мере создания таблиц (DynamicTable).
        /// </summary>
        internal int CurrentIterationMultiplicityLevel = 1;

        /// <summary>
        /// Текущий уровень крнатной вывода. Растет по мере создания таблиц (DynamicTable).
        /// </summary>
        internal int DynamicTableMultiplicityLevel;

        /// <summary>
        /// Количество оставшихся итераций вывода.
        /// </summary>
        internal int ReminedIterationCount = 1;

        /// <summary>
        /// Set to true whenever iteration indices are advanced at the current level. Cleared only
        /// when the current level drops to zero or below.
        /// </summary>
        internal bool ProcessOnlyRepeatableElements;

        /// <summary>
        /// True as soon as any element at the current level has iterations left (IterationCount
        /// minus IterationIndex greater than 0). False when that level holds no elements.
        /// </summary>
        internal bool DoNextIteration
        {
            get
            {
                bool doNextIteration = false;
                List<ElementIterationState> elements = GetElementsByMultiplicityLevel(CurrentIterationMultiplicityLevel);
                foreach (ElementIterationState state in elements)
                {
                    if (state.ReminedIterationCount > 0)
                    {
                        doNextIteration = true;
                        break;
                    }
                }
                return doNextIteration;
            }
        }

        /// <summary>
        /// Walks upward from the level just above DynamicTableMultiplicityLevel; with that value at
        /// 1 it checks level 2, then 3, and so on. A level containing an element whose
        /// UnloadIsComplete is false yields true. The first level with no elements at all ends the
        /// search with false, so levels beyond a gap are never examined.
        /// </summary>
        internal bool HasHigherUncompletedElements
        {
            get
            {
                int nextMultiplicityLevel = DynamicTableMultiplicityLevel + 1;
                while (true)
                {
                    List<ElementIterationState> elements = GetElementsByMultiplicityLevel(nextMultiplicityLevel);
                    if (elements.Count == 0)
                    {
                        return false;
                    }
                    if (elements.Any(elementIterationState => !elementIterationState.UnloadIsComplete))
                    {
                        return true;
                    }
                    nextMultiplicityLevel++;
                }
            }
        }

        internal ElementIterationState AddElementIterationState(string elementGuid, string dataPath)
        {
            return MultiplyElementsDataCache.AddElement(elementGuid, dataPath);
        }

        /// <summary>
        /// Removes nothing from the cache; it only steps the level down, with all the side effects
        /// of DecreaseMultiplicityLevel.
        /// </summary>
        internal void RemoveLastElementsIterationState()
        {
            DecreaseMultiplicityLevel();
        }

        internal ElementIterationState GetElementIterationState(string elementGuid, string elementDataPath)
        {
            return MultiplyElementsDataCache.GetElementIterationState(elementGuid, elementDataPath);
        }

        /// <summary>
        /// Advances each element of the current level through IncreaseElementIterationIndex. That
        /// method stops at IterationCount and moves the element's start row forward by its
        /// pre-loaded row count.
        /// </summary>
        internal void IncreaseLastElementsIterationIndex()
        {
            List<ElementIterationState> elements =
                MultiplyElementsDataCache.GetElementsByMultiplicityLevel(CurrentIterationMultiplicityLevel);
            if (elements != null)
            {
                foreach (ElementIterationState el in elements)
                {
                    el.IncreaseElementIterationIndex();
                }
            }
            ProcessOnlyRepeatableElements = true;
        }

        /// <summary>
        /// Restarts every element of the given level at iteration 0 and start row 0. Each of those
        /// elements must have ElementData set, because it is dereferenced here.
        /// </summary>
        internal void SetFirstIterationToElements(int iterationMultiplicityLevel)
        {
            List<ElementIterationState> elements =
                MultiplyElementsDataCache.GetElementsByMultiplicityLevel(iterationMultiplicityLevel);
            foreach (ElementIterationState el in elements)
            {
                el.IterationIndex = 0;
                el.ElementData.CurrentIterationStartRowIndex = 0;

            }
        }

        private List<ElementIterationState> GetElementsByMultiplicityLevel(int iterationMultiplicityLevel)
        {
            return MultiplyElementsDataCache.GetElementsByMultiplicityLevel(iterationMultiplicityLevel);
        }

        internal void SetMultiplicityLevel(int multiplicityLevel)
        {
            CurrentIterationMultiplicityLevel = multiplicityLevel;
        }

        internal bool ElementExists(string elementGuid, string elementDataPath)
        {
            return MultiplyElementsDataCache.ElementExists(elementGuid, elementDataPath);
        }

        internal bool GroupExists(string elementGuid)
        {

            return MultiplyElementsDataCache.GroupExists(elementGuid);
        }

        /// <summary>
        /// Leaving a nested level: going from 2 to 1 advances the iteration index of every element
        /// at level 1, so the enclosing repetition moves on once the inner one is done. Reaching 0
        /// or below switches ProcessOnlyRepeatableElements off.
        /// </summary>
        internal void DecreaseMultiplicityLevel()
        {
            CurrentIterationMultiplicityLevel--;
            List<ElementIterationState> elements =
                MultiplyElementsDataCache.GetElementsByMultiplicityLevel(CurrentIterationMultiplicityLevel);
            foreach (ElementIterationState element in elements)
            {
                element.IncreaseElementIterationIndex();
            }
            if (CurrentIterationMultiplicityLevel <= 0)
            {
                ProcessOnlyRepeatableElements = false;
            }
        }

    }
}
