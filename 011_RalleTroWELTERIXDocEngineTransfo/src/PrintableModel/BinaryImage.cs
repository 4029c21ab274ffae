/*
 * Keeps an image as a Base64 string in Value and decodes it into a new System.Drawing.Image each
 * time the explicit IImage.Image property is read.
 */
using Org.BouncyCastle.Utilities.Encoders;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.PrintableModel
{
    internal class BinaryImage : Image, IBinaryImage
    {
        public string Value { get; set; }
        System.Drawing.Image IImage.Image
        {
            get { return System.Drawing.Image.FromStream(new System.IO.MemoryStream(Base64.Decode(Value)));}
        }
    }
}
