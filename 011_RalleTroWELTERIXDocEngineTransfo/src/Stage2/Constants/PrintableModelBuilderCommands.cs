/*
 * Defines, as string constants, the '@'-prefixed tokens for the document page count, the current
 * page index, the current table row index and the current date.
 */
namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage2.Constants
{
    class PrintableModelBuilderCommands
    {
        public const string GetDocumentPagesCount = "@DocumentPagesCount";
        public const string GetCurrentPageIndex = "@PageIndex";
        public const string GetCurrentRowIndex = "@TableRowIndex";
        public const string GetCurrentDate = "@CurrentDate";
    }
}
