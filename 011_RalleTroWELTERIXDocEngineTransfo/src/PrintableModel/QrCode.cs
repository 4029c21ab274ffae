namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.PrintableModel
{
    /// <summary>
    /// Printable QR-code element; carries the position and size of an image plus the text to
    /// encode.
    /// </summary>
    internal class QrCode: Image, IQrCode
    {
        public string Value
        {
            get;
            set;
        }
    }
}
