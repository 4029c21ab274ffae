/*
 * Implements ICertificateProvider without reading any certificate: the owner, owner Inn and owner
 * position queries each return an empty string, and requesting signature info for a Base64
 * signature throws.
 */
using System.Security.Cryptography.X509Certificates;
using RalleTro.WELTERIX.DocEngine;
using System.Collections.Generic;
using RalleTro.WELTERIX.DocEngine.Certificate;

namespace Jalmevo.WELTERIX.DocEngine
{
    public class CertificateProvider : ICertificateProvider
    {
        public string GetCurrentCertificateOwner()
        {
            return string.Empty;
        }

        public string GetCurrentCertificateOwnerInn()
        {
            return string.Empty;
        }

        public IList<ISignInfo> GetSignInfo(string signatureBase64String)
        {
            // Throws NotSupportedException for every argument, null included, so callers must
            // catch it or not call this method.
            throw new System.NotSupportedException();
        }

        public string GetCurrentCertificateOwnerPosition()
        {
            return string.Empty;
        }
    }
}
