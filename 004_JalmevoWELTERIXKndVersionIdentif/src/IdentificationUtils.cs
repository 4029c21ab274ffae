/*
 * Decides whether a byte image holds XML by decoding it with code page 1251 and then UTF-8. It
 * reports the first encoding whose text starts with '<' and parses as XML, together with the
 * encoding named in the XML declaration. IsXml is a shortcut over DetectXml that keeps only the
 * yes/no answer.
 */
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace Jalmevo.WELTERIX.KndVersionIdentification
{
	public class XmlDetectResult
	{
		public Encoding SourceEncoding { get; set; }
		public Encoding DocumentEncoding { get; set; }
		public Boolean IsXml { get; set; }
	}

	public class IdentificationUtils
	{
		/// <summary>
		/// Succeeds when only spaces, tabs and line breaks come before the first '&lt;'.
		/// </summary>
		static readonly Regex XmlWhitespaces = new Regex(@"^[ \t\r\n]*<");
		static readonly Encoding[] SupportedEncodingsList = { Encoding.GetEncoding(1251), Encoding.UTF8 };

		public static XmlDetectResult DetectXml(byte[] documentImage)
		{
			XmlDetectResult result = new XmlDetectResult();

			string sourceContent;

			// Order matters: 1251 is tried first, so text that parses under both is reported as
			// 1251. If neither passes, IsXml stays false and both encodings stay null.
			foreach (Encoding encoding in SupportedEncodingsList)
			{
				try
				{
					using (MemoryStream stream = new MemoryStream(documentImage))
					using (StreamReader reader = new StreamReader(stream, encoding, false))
						sourceContent = reader.ReadToEnd();

					if (sourceContent.Length > 0 &&
						(sourceContent[0] == '<' || (sourceContent.Trim().Length > 0 && sourceContent.Trim()[0] == '<') ||	//	В случае якобы ОК кодировки может выдаваться длина 1 или вместо '<' в нулевой позиции может оказаться BOM, тример его уберет.
						 XmlWhitespaces.Match(sourceContent).Success)
					   )
					{
						// Only an XmlException moves on to the next encoding. Other exceptions
						// leave the method, such as an ArgumentException from GetEncoding with an
						// unknown declared name.
						XDocument xDocument = XDocument.Parse(sourceContent);
						result.IsXml = true;
						result.SourceEncoding = encoding;
						String encodingName = xDocument.Declaration != null ? xDocument.Declaration.Encoding : null;
						if (!String.IsNullOrEmpty(encodingName))
							result.DocumentEncoding = Encoding.GetEncoding(encodingName);
						// With no declaration or no encoding attribute, the encoding used for
						// decoding also serves as the document encoding.
						if (result.DocumentEncoding == null)
							result.DocumentEncoding = result.SourceEncoding;
						break;
					}
				}
				catch (System.Xml.XmlException)
				{
					//ничего не делать - пробуем следующую кодировку
				}
			}
			return result;
		}
		public static bool IsXml(byte[] documentImage)
		{
			return DetectXml(documentImage).IsXml;
		}

	}
}
