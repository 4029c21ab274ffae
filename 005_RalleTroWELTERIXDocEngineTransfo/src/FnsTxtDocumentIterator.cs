using System;
using System.Linq;

namespace RalleTro.WELTERIX.DocEngine.Transformation.FnsTxt
{
	/// <summary>
	/// Представляет перебор <see cref="FnsTxtDocument"/> в прямом направлении.
	/// </summary>
	internal class FnsTxtDocumentIterator
	{
		private readonly FnsTxtDocument _document;
		private int _lineIndex;
		/// <summary>
		/// Holds one saved position only, so a second KeepLineIndex overwrites the first.
		/// </summary>
		private int _lineIndexToRestore;

		public void KeepLineIndex()
		{
			_lineIndexToRestore = _lineIndex;
		}

		public void RestoreLineIndex()
		{
			_lineIndex = _lineIndexToRestore;
		}

		public FnsTxtDocumentIterator(FnsTxtDocument document)
		{
			_document = document;
			_lineIndex = 0;
			_lineIndexToRestore = 0;
		}

		/// <summary>
		/// Возвращает следующий элемент по порядку.
		/// </summary>
		/// <returns>
		///		Объект, описывающий строку документа с искомой информацией;
		///		<see langword="null"/> - если последняя строка была прочитана или
		///	все строки являются пустыми или содержат разделитель документов.
		///	</returns>
		public FnsTxtValueLine ReadNextValueLine()
		{
			var result = GetNextValueLine(_document, ref _lineIndex);
			if (_lineIndex < _document.Lines.Count)
				_lineIndex++;
			return result;
		}

		/// <summary>
		/// Runs on a copy of the index so the cursor does not move. Repeated peeks return the same
		/// line.
		/// </summary>
		public FnsTxtValueLine PeekNextValueLine()
		{
			int index = _lineIndex;
			return GetNextValueLine(_document, ref index);
		}

		private static FnsTxtValueLine GetNextValueLine(FnsTxtDocument source, ref int sourceIndex)
		{
			while (sourceIndex < source.Lines.Count && !(source.Lines[sourceIndex] is FnsTxtValueLine))
				sourceIndex++;
			if (sourceIndex < source.Lines.Count)
				return source.Lines[sourceIndex] as FnsTxtValueLine;
			return null;
		}
	}
}
