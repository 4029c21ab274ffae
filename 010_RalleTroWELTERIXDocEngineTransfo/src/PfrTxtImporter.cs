using System.IO;
using RalleTro.WELTERIX.DocEngine.Transformation.FnsTxt;

namespace RalleTro.WELTERIX.DocEngine.Transformation.FnsXml
{
	/// <summary>
	/// Импортер данных из ПФР TXT во внутренний формат; файл разбирается как ФНС TXT.
	/// </summary>
	public class PfrTxtImporter
		: FnsTxtImporter
	{
		public PfrTxtImporter(string templateHandle, Stream source, string sourceFileName)
			: base(templateHandle, source, sourceFileName)
		{
		}

		public PfrTxtImporter(string templateHandle, TextImporterOptions options, Stream source, string sourceFileName)
			: base(templateHandle, options, source, sourceFileName)
		{
		}

		protected override string ImportMetaInfoTypeHandle { get { return "pfrtxt-import"; } }
		protected override string ThroughImportMetaInfoTypeHandle { get { return "pfrtxt-through-import"; } }
	}
}
