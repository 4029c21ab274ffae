/*
 * Provides a UTF-8 encoding whose WebName is upper-cased, as a shared lazily created instance, and
 * resolves encoding names to it or to a standard encoding.
 */
using System.Text;

namespace RalleTro.WELTERIX.DocEngine.Transformation.FnsXml.Encoding
{
    public class UpperCaseUTF8Encoding : UTF8Encoding
    {
        private static UpperCaseUTF8Encoding _upperCaseUtf8Encoding;

        public override string WebName => base.WebName.ToUpper();
        public static UpperCaseUTF8Encoding UpperCaseUTF8 => _upperCaseUtf8Encoding ?? (_upperCaseUtf8Encoding = new UpperCaseUTF8Encoding());

        internal static System.Text.Encoding GetEncoding(string encoding)
        {
            // The name "UpperCaseUTF8" is matched ignoring case; any other name goes to
            // Encoding.GetEncoding, which throws for names it does not know.
            return string.Equals(nameof(UpperCaseUTF8), encoding, System.StringComparison.CurrentCultureIgnoreCase) ? UpperCaseUTF8 : System.Text.Encoding.GetEncoding(encoding);
        }
    }
}
