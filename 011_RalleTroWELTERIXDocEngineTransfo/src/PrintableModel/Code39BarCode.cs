/*
 * Reuses the EAN barcode behaviour, changing only the expected value length to twelve.
 */
namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.PrintableModel
{
    internal class Code39BarCode : EanBarCode, ICode39BarCode
    {
        protected override int ValueLength
        {
            get { return 12; }
        }
    }
}
