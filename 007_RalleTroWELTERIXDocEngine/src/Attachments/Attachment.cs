/*
 * Pairs an attached file's name with its full contents as a byte array.
 */
namespace RalleTro.WELTERIX.DocEngine.Attachments
{
    ///<summary>Присоединенный файл</summary>
    public class Attachment
    {
        public string FileName { get; set; }

        public byte[] Data { get; set; }
    }
}
