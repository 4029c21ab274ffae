/*
 * Turns one line of an FNS TXT file into a line object. Delimiter lines are checked first, then
 * key:value lines (a colon after at least one character); any other line throws
 * InvalidInputDataException.
 */
namespace RalleTro.WELTERIX.DocEngine.Transformation.FnsTxt
{
    internal static class FnsTxtLineFactory
    {
        public static FnsTxtLine CreateFnsTxtLine(string lineAsString)
        {
            if (FnsTxtDelimiterLine.CanCreate(lineAsString))
            {
                return new FnsTxtDelimiterLine(lineAsString);
            }
            else if (FnsTxtValueLine.CanCreate(lineAsString))
            {
                return new FnsTxtValueLine(lineAsString);
            }
            else
            {
                throw new InvalidInputDataException(string.Format("Неизвестный формат строки файла в формате ФНС TXT: \r\n{0}\r\n", lineAsString));
            }
        }
    }
}
