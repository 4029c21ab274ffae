using System;

namespace RalleTro.WELTERIX.DocEngine
{
	/// <summary>
	/// Description of an attachment kept by the external system.
	/// </summary>
	[Serializable]
	public class AttachmentInfo
	{
		public string AttachmentIdentifier { get; set; }

		public string FileName { get; set; }

		public string Size { get; set; }

		public long Volume { get; set; }
	}
}
