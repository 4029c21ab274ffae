using System.Collections.Generic;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage2.TableDimensions
{
    /// <summary>
    /// Класс хранит значения смещения значений установленных для строк или колонок таблицы
    /// </summary>
    internal class TableMapBase
    {
        /// <summary>
        /// Список значений смещения. (Номер колонки\строки, смещение от дефолтного значения или модификационное значение).
        /// </summary>
        private readonly Dictionary<int, double> _modificationValues = new Dictionary<int, double>();

        /// <summary>
        /// Модификационное значение для колонки или строки.
        /// </summary>
        /// <param name="index">Индекс колонки или строки</param>
        /// <returns>смещение от дефолтного значения или модификационное значение</returns>
        internal virtual double GetModificationValue(int index)
        {
            // Indices with no entry default to 0, meaning no change.
            if (_modificationValues.ContainsKey(index))
            {
                return _modificationValues[index];
            }
            return 0d;
        }

        /// <summary>
        /// Модификационное значение для колонки или строки.
        /// </summary>
        /// <param name="index">Индекс колонки или строки</param>
        /// <param name="value">смещение от дефолтного значения или модификационное значение</param>
        internal virtual void SetModificationValue(int index, double value)
        {
            // A later value replaces an earlier one; the values are not accumulated.
            if (_modificationValues.ContainsKey(index))
            {
                _modificationValues[index] = value;
            }
            else
            {
                _modificationValues.Add(index, value);
            }
        }

        /// <summary>
        /// Количество установленных модификационных значений. Отражает количество колонок и строк для которых модификация была установлена
        /// </summary>
        protected int ModificationValuesCount
        {
            get { return _modificationValues.Count; }
        }

        /// <summary>
        /// Получить индекс последнего установленного значения
        /// </summary>
        /// <returns></returns>
        protected int GetMaxKey()
        {
            // Starts at 0, so an empty map or one with only negative keys returns 0.
            int maxKey = 0;
            foreach (int key in _modificationValues.Keys)
            {
                if (maxKey < key)
                {
                    maxKey = key;
                }
            }
            return maxKey;
        }
    }
}
