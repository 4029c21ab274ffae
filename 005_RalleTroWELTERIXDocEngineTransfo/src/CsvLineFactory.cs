using System.Collections.Generic;

namespace RalleTro.WELTERIX.DocEngine.Transformation.FnsTxt
{
	/// <summary>
	/// Предоставляет методы для создания объектов с типом <see cref="FnsTxtLine"/>.
	/// </summary>
	internal static class CsvLineFactory
	{
        const char DelimiterInsideGroup = ',';
        const char DelimiterInsideRecord = '=';
        const char ValueBorder = '"';

        /// <summary>
        /// Создает и инициализирует объекты типа <see cref="FnsTxtLine"/>
        /// по заданной строке текстового файла определенной структуры.
        /// </summary>
        /// <param name="lineAsString">Строка текстового файла определенной структуры.</param>
        /// <returns>
        /// Созданные объекты типа <see cref="FnsTxtLine"/>, завершенные разделителем,
        /// или пустой набор - если строка пустая.
        /// </returns>
        public static IEnumerable<FnsTxtLine> CreateFnsTxtLine(string lineAsString)
		{
            // An input line of a,b=1 gives one value line b=1 plus the delimiter. Fragments
            // without '=' are silently dropped.
            var result = new List<FnsTxtLine>();
            if (string.IsNullOrEmpty(lineAsString))
                return result;

            // Values are split on commas outside double quotes, so a quoted value may contain
            // a comma.
            foreach(var l in SplitOutsideQuotes(lineAsString)){
                FnsTxtLine line;
                if (TryParse(l, out line)){
                    result.Add(line);
                }
            }
            result.Add(BuildSeparator());
            
            return result;
		}

        private static bool TryParse(string lineAsString, out FnsTxtLine result)
        {
            result = null;
            
            // Only the first '=' separates key and value, so x=a=b gives key x and value a=b.
            int eqPos = lineAsString.IndexOf(DelimiterInsideRecord);
            if (eqPos < 0)
                return false;
            var key =   lineAsString.Substring(0, eqPos);
            var value = lineAsString.Substring(eqPos + 1);
            // Trim removes all leading and trailing double quotes, not just one matched pair, and
            // leaves any spaces around the key in place.
            result = new FnsTxtValueLine(key, value.Trim(ValueBorder));
            return true;
        }

        private static List<string> SplitOutsideQuotes(string lineAsString)
        {
            var parts = new List<string>();
            bool inQuotes = false;
            int start = 0;
            for (int i = 0; i < lineAsString.Length; i++)
            {
                if (lineAsString[i] == ValueBorder)
                    inQuotes = !inQuotes;
                else if (lineAsString[i] == DelimiterInsideGroup && !inQuotes)
                {
                    parts.Add(lineAsString.Substring(start, i - start));
                    start = i + 1;
                }
            }
            parts.Add(lineAsString.Substring(start));
            return parts;
        }

        static FnsTxtLine BuildSeparator()
        {
            return new FnsTxtDelimiterLine("###");
        }
	}
}
