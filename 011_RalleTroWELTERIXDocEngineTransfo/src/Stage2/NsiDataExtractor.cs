/*
 * Looks up display text in NSI reference tables. A binding string names a classifier table, a key
 * column and a text column; the row whose key column equals the data value supplies the text. The
 * provider is obtained once in the constructor. GetTextValue parses the binding, GetNsi fetches
 * the table, and BuildNsiQuery forms the row filter.
 */
using System;
using System.Data;
using RalleTro.WELTERIX.DocEngine.ExLang;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage2
{
    internal class NsiDataExtractor
    {
        private bool _nsiProviderExists;

        private INsiProvider _nsiProvider;

        /// <summary>
        /// Any failure while obtaining the provider is swallowed and leaves it null.
        /// NsiProviderExists then reports false, and later lookups throw in GetNsi.
        /// </summary>
        internal NsiDataExtractor()
        {
            try
            {
                _nsiProvider = NsiProviderFactory.GetInstance().GetProvider();
            }
            catch { }
            _nsiProviderExists = _nsiProvider != null;
        }

        internal bool NsiProviderExists
        {
            get
            {
                return _nsiProviderExists;
            }
        }

        private INsiProvider NsiProvider
        {
            get
            {
                return _nsiProvider;
            }
        }

        /// <summary>
        /// A parse failure is rethrown as a general Exception. Its message is prefixed with the
        /// binding error text, and the parse exception is kept as InnerException.
        /// </summary>
        internal string GetTextValue(string nsiBinding, string dataValue)
        {
            ParsedNsiBinding parsedNsiBinding = null;
            try
            {
                parsedNsiBinding = ParsedNsiBinding.Parse(nsiBinding);
            }
            catch (Exception ex)
            {
                throw new Exception("Ошибка привязки к НСИ:" + ex.Message, ex);
            }
            return GetTextValue(parsedNsiBinding, dataValue);
        }

        private string GetTextValue(ParsedNsiBinding parsedNsiBinding, string dataValue)
        {
            if (parsedNsiBinding == null)
            {
                throw new ArgumentNullException("parsedNsiBinding содержит пустое значение.");
            }

            // Checks in order that the table exists, the key column exists and the text column
            // exists. Each failed check throws before any filtering happens.
            DataTable dataTable = GetNsi(parsedNsiBinding.ClassifierSymbolicID);
            if (dataTable == null)
            {
                throw new Exception("Ошибка привязки к НСИ. Указанный справочник не существует: " + parsedNsiBinding.ClassifierSymbolicID);
            }
            if (!dataTable.Columns.Contains(parsedNsiBinding.DataColumnName))
            {
                throw new ArgumentOutOfRangeException(string.Format("Классификатор {0} не содержит колонки {1}", parsedNsiBinding.ClassifierSymbolicID, parsedNsiBinding.DataColumnName));
            }
            if (!dataTable.Columns.Contains(parsedNsiBinding.TextColumnName))
            {
                throw new ArgumentOutOfRangeException(string.Format("Классификатор {0} не содержит колонки {1}", parsedNsiBinding.ClassifierSymbolicID, parsedNsiBinding.TextColumnName));
            }

            // For key column Code and data value 5, the filter is "Code=5", which DataTable.Select
            // then evaluates.
            string sqlBindingAlias = BuildNsiQuery(parsedNsiBinding.DataColumnName, dataValue);

            DataRow[] rows = dataTable.Select(sqlBindingAlias);

            if (rows == null || rows.Length == 0)
            {
                throw new Exception(string.Format("Ошибка привязки к НСИ. В справочнике не найдено ни одного значения для колонки'{0}' и ключа '{1}'", parsedNsiBinding.DataColumnName, dataValue));
            }
            if (rows[0] == null)
            {
                throw new Exception(string.Format("Ошибка выгрузки данных из НСИ", parsedNsiBinding.DataColumnName, dataValue));
            }
            // Only the first matching row is used; any further matches are ignored.
            int columnIndex = dataTable.Columns.IndexOf(parsedNsiBinding.TextColumnName);

            return rows[0][columnIndex].ToString();
        }

        private DataTable GetNsi(string classifierSymbolicID)
        {
            if (NsiProvider == null)
            {
                throw new ArgumentNullException("NsiProvider содержит пустое значение.");
            }
            try
            {
                return NsiProvider.GetNsiData(classifierSymbolicID);
            }
            catch (Exception)
            {
                // A provider failure surfaces as a general Exception naming the classifier.
                throw new Exception(String.Format("Ошибка получения таблицы НСИ по классификатору {0}", classifierSymbolicID));
            }
        }

        private string BuildNsiQuery(string dataColumnName, string dataValue)
        {
            return string.Format("{0}={1}", dataColumnName, dataValue);
        }

    }
}
