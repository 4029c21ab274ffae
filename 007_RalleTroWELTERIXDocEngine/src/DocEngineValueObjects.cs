/*
 * Holds the minimum row count for each nesting level. MinRowCountValue pairs a level with a count,
 * and MinRowCountStore indexes a sequence of these pairs by level for lookup.
 */
using System.Collections.Generic;
using System.Linq;

namespace RalleTro.WELTERIX.DocEngine
{
    public interface IMinRowCountValue
    {
        int Level { get; }   

        int Value { get; }   
    }

    public class MinRowCountValue : IMinRowCountValue
    {
        public int Level { get; private set; }

        public int Value { get; private set; }

        public static MinRowCountValue Create(int level, int value)
        {
            return new MinRowCountValue { Level = level, Value = value };
        }
    }

    internal class MinRowCountStore
    {
        private readonly IDictionary<int, int> _levels;

        public MinRowCountStore(IEnumerable<IMinRowCountValue> minRowCountValues)
        {
            // ToDictionary throws ArgumentException on a repeated level, so each level may appear
            // only once in the input.
            _levels = minRowCountValues.ToDictionary(e => e.Level, e => e.Value);
        }

        public int GetMinRowCount(int level)
        {
            int count;
            // A level with no entry has no minimum, so it yields 0.
            if (!_levels.TryGetValue(level, out count))
                count = 0;

            return count;
        }
    }
}
