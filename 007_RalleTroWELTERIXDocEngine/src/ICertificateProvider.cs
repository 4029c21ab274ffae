/*
 * Reports the current certificate owner's name, Inn and position, and turns a Base64 signature
 * into a list of sign infos.
 */
using System.Collections.Generic;
using RalleTro.WELTERIX.DocEngine.Certificate;

namespace RalleTro.WELTERIX.DocEngine
{
	public interface ICertificateProvider
	{
		string GetCurrentCertificateOwner();
		string GetCurrentCertificateOwnerInn();
		IList<ISignInfo> GetSignInfo(string signatureBase64String);
		string GetCurrentCertificateOwnerPosition();
	}
}
