using System;

namespace RalleTro.WELTERIX.DocEngine.Transformation.FnsTxt
{
	/// <summary>
	/// Представляет строку, содержащий разделитель документа, или пустую строку.
	/// </summary>
	public class FnsTxtDelimiterLine
		: FnsTxtLine
	{
		private readonly string _text;

		/// <summary>
		/// Инициализирует новый экземпляр класса <see cref="FnsTxtDelimiterLine"/>, указывая, что объект представляет
		/// разделитель или пустую строку.
		/// </summary>
		/// <param name="lineAsString">
		/// 	Исходная строка текстового файла ФНС, содержащая разделитель документа или является пустой
		/// </param>
		public FnsTxtDelimiterLine(string lineAsString)
		{
            _text = lineAsString;
		}

		/// <summary>
		/// Only these three exact strings count as delimiters. Case, and any surrounding
		/// whitespace, must match.
		/// </summary>
		internal static bool CanCreate(string lineAsString)
		{
			return lineAsString.Equals("@@@")
                || lineAsString.Equals("###")
                || lineAsString.Equals("===");
		}

		/// <summary>
		/// Возвращает строку, сгенерированную по текущему <see cref="FnsTxtDelimiterLine"/>.
		/// </summary>
		/// <returns>
		/// Строку, если экземпляр представляет строку с разделителем документа;
		/// пустую строку, если экземпляр представляет пустую строку;
		/// </returns>
		public override string ToString()
		{
			return _text;
		}
	}
}
