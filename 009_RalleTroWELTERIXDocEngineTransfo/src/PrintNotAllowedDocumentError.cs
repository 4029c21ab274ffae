/*
 * A transformation message type that only adds a constructor setting MessageText from its
 * argument.
 */
namespace RalleTro.WELTERIX.DocEngine.Transformation
{
    public class PrintNotAllowedDocumentError : TransformationMessage
    {
        public PrintNotAllowedDocumentError(string messageText)
        {
            MessageText = messageText;
        }
    }
}
