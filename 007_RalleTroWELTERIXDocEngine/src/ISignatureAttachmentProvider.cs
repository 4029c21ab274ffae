using RalleTro.WELTERIX.DocEngine.Certificate;

namespace RalleTro.WELTERIX.DocEngine
{
	/// <summary>
	///   Предоставляет методы для работы с приложениями-подписями к документам внешней системы.
	/// </summary>
	public interface ISignatureAttachmentProvider : IAttachmentProvider
	{
		/// <summary>
		/// Checks a detached signature against the signed bytes and returns the result.
		/// </summary>
		ISignInfo CheckDetachedSign(byte[]image, byte[] singature);
	}
}
