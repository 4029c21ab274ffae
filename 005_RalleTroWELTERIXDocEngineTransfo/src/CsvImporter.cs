/*
 * Imports CSV text through the FnsTxt import pipeline, changing only how lines are read and which
 * meta-info type handles are reported; each input line is turned into key=value lines followed by
 * a delimiter line.
 */
using System.IO;

namespace RalleTro.WELTERIX.DocEngine.Transformation.FnsTxt
{
	/// <summary>
	/// Импортер данных из CSV в внутренний формат.
	/// </summary>
	public class CsvImporter
		: FnsTxtImporter
	{
		public CsvImporter(string templateHandle, Stream source, string sourceFileName)
			: base(templateHandle, source, sourceFileName)
		{
		}

		public CsvImporter(string templateHandle, TextImporterOptions options, Stream source, string sourceFileName)
			: base(templateHandle, options, source, sourceFileName)
		{
		}

		protected override string ImportMetaInfoTypeHandle { get { return "csv-import"; } }
		protected override string ThroughImportMetaInfoTypeHandle { get { return "csv-through-import"; } }

		protected override FnsTxtDocument ReadFromStreamReader(TextReader reader)
		{
			var document = new FnsTxtDocument();

			string currentLineAsString;

			while ((currentLineAsString = reader.ReadLine()) != null)
			{
				// One text line yields several document lines: its value lines followed by a "###"
				// delimiter, while an empty line yields none at all.
				var lines = CsvLineFactory.CreateFnsTxtLine(currentLineAsString);
				foreach (var line in lines)
				{
					document.AddLine(line);
				}
			}

			return document;
		}
	}
}
