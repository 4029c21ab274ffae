/*
 * Renders a string as a QR code with ZXing and returns the image encoded as PNG bytes.
 */
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using ZXing;
using ZXing.Common;
using ZXing.QrCode;
using ZXing.Rendering;

namespace RalleTro.WELTERIX.DocEngine.QrCode
{
    public class QrCodeGenerator
    {
        public static byte[] Create(string qrValue, int height = 250, int width = 250, int margin = 0)
        {
            // Null or empty input gives null rather than an image, so callers must handle a null
            // result.
            if (string.IsNullOrEmpty(qrValue))
            {
                return null;
            }

            var qrCodeWriter = new BarcodeWriter
            {
                Format = BarcodeFormat.QR_CODE,
                Options = new QrCodeEncodingOptions
                {
                    Height = height,
                    Width = width,
                    Margin = margin,
                    // UTF-8, so Cyrillic text survives; the default set is ISO-8859-1.
                    CharacterSet = "UTF-8"
                }
            };

            // The bitmap and stream are disposed on leaving; ToArray returns a new array first, so
            // the returned bytes stay valid.
            using (var bitmap = qrCodeWriter.Write(qrValue))
            using (var stream = new MemoryStream())
            {
                bitmap.Save(stream, ImageFormat.Png);
                return stream.ToArray();
            }
        }
    }
}
