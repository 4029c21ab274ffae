/*
 * Exposes the result of checking one signature: validity flags, CN, signing date, error text and
 * certificate data.
 */
using System;

namespace RalleTro.WELTERIX.DocEngine.Certificate
{
	public interface ISignInfo
	{
		bool IsSignValid { get; }
		string CN { get; }
		DateTime? SignDate { get; }
		bool IsCertificateValid { get; }
		string ErrorMessage { get; }
		string CertificateThumbprint { get; }
		string PublicKeyBodyInBase64 { get; }

		bool IsSignOk { get; }
	}
}
