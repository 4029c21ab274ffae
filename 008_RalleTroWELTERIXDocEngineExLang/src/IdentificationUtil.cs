using System;
using System.Text;

namespace RalleTro.WELTERIX.DocEngine.ExLang
{
    /// <summary>
    /// Builds identifiers that start with a letter.
    /// </summary>
    public static class IdentificationUtil {
        private const string Prefix = "I";
        private static readonly Encoding encoding = Encoding.UTF8;

        public static string DataToIdentifier(string data)
        {
            // The hash can be negative, so any minus sign is removed. Distinct inputs may share an
            // identifier when both hash and length collide.
            return (Prefix + (data.GetHashCode().ToString("X") + data.Length.ToString("X")))
								.Replace("-", "");
        }

		public static string CreateUniqueIdentifier() {
        	return DataToIdentifier(Guid.NewGuid().ToString());
        }

    	public static string CreateIdentifierByGuid(Guid guid)
    	{
    		// Unlike DataToIdentifier, this keeps the full GUID, so distinct GUIDs always give
    		// distinct identifiers.
    		return Prefix + guid.ToString().Replace("-", "");
    	}
    }
}
