/*
 * Takes a file's bytes and returns a prepared byte array.
 */
namespace RalleTro.WELTERIX.DocEngine.Transformation.Excel.Recognizer
{
    public interface IExcelFilePreparer
    {
        byte[] Prepare(byte[] fileBody);
    }
}
