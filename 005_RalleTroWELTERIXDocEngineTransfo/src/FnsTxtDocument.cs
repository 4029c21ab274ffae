using System;
using System.Collections.Generic;
using System.IO;

namespace RalleTro.WELTERIX.DocEngine.Transformation.FnsTxt
{
	/// <summary>
	/// Представляет текстовый файл ФНС TXT.
	/// </summary>
	public class FnsTxtDocument
	{
		private IDictionary<FnsTxtLineKey, FnsTxtValueLine> _dictionary = new Dictionary<FnsTxtLineKey, FnsTxtValueLine>();
		private readonly IList<FnsTxtLine> _lines = new List<FnsTxtLine>();
		private IList<FnsTxtValueLine> _delayedLines = new List<FnsTxtValueLine>();

		/// <summary>
		/// Создает пустой экземпляр объекта <see cref="FnsTxtDocument"/>.
		/// </summary>
		internal FnsTxtDocument()
		{
		}

		internal void AddLine(FnsTxtLine line)
		{
			if (line is FnsTxtValueLine)
			{
				var valueLine = (FnsTxtValueLine)line;
				PutLineToDictionary(valueLine);
				if (valueLine.Delayed)
					_delayedLines.Add(valueLine);
			}
			_lines.Add(line);
		}

		/// <summary>
		/// The Nth repeat of a key is stored under index N-1. Keys A, B, A give [A,0], [B,0],
		/// [A,1].
		/// </summary>
		private void PutLineToDictionary(FnsTxtValueLine line)
		{
			int index = -1;
			do
			{
				index++;
			} while (_dictionary.ContainsKey(new FnsTxtLineKey(line.Key, index)));
			var key = new FnsTxtLineKey(line.Key, index);
			_dictionary[key] = line;
		}

		/// <summary>
		/// Возвращает строки текстового файла ФНС.
		/// </summary>
		public IList<FnsTxtLine> Lines
		{
			get
			{
				return _lines;
			}
		}

		public IList<FnsTxtValueLine> DelayedLines
		{
			get
			{
				return _delayedLines;
			}
		}

		/// <summary>
		/// Выполняет поиск строки <see cref="FnsTxtLine"/> по заданному имени.
		/// </summary>
		/// <param name="name">Имя строки для поиска.</param>
		/// <returns>
		/// Найденный объект типа <see cref="FnsTxtLine"/>, 
		/// или <see langword="null"/> - если такой объект не был найден в текстовом файле ФНС.
		/// </returns>
		public FnsTxtValueLine FindByName(string name)
		{
			FnsTxtValueLine line;
			if (_dictionary.TryGetValue(new FnsTxtLineKey(name), out line))
				return line;
			return null;
		}

		/// <summary>
		/// Считывает текстовый файл ФНС, содержащий декларацию по налогам, из заданного источника.
		/// </summary>
		/// <param name="reader">Источник чтения.</param>
		/// <returns>Объект класса <see cref="FnsTxtDocument"/>.</returns>
		/// <exception cref="System.ArgumentException">Один из строк является не допустимой для текстового файла определенной структуры.</exception>
		public static FnsTxtDocument Read(TextReader reader)
		{
			var document = new FnsTxtDocument();

			string currentLineAsString;
			while ((currentLineAsString = reader.ReadLine()) != null)
			{
				FnsTxtLine line = FnsTxtLineFactory.CreateFnsTxtLine(currentLineAsString);
				document.AddLine(line);
			}

			return document;
		}

		internal static FnsTxtDocument CreateEmpty()
		{
			return new FnsTxtDocument();
		}

		/// <summary>
		/// Выполняет запись текстового представления текущего объекта <see cref="FnsTxtDocument"/> в указанный источник записи.
		/// </summary>
		/// <param name="writer">Источник записи текста.</param>
		public void WriteTo(TextWriter writer)
		{
			foreach (var line in _lines)
			{
				writer.WriteLine(line.ToString());
			}
			writer.Flush();
		}
	}
}
