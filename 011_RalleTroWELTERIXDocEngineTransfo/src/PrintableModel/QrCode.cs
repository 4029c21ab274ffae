namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.PrintableModel
{
    /// <summary>
    /// Printable QR-code element; carries the position and size of an image plus the text to
    /// encode, and makes its image from that text.
    /// </summary>
    internal class QrCode: Image, IQrCode
    {
        public string Value
        {
            get;
            set;
        }

        System.Drawing.Image IImage.Image
        {
            // As BinaryImage, every access makes a new Image from Value: the QR code as PNG, none
            // for an empty value.
            get
            {
                byte[] png = global::RalleTro.WELTERIX.DocEngine.QrCode.QrCodeGenerator.Create(Value);
                return png == null ? null : System.Drawing.Image.FromStream(new System.IO.MemoryStream(png));
            }
        }
    }
}
