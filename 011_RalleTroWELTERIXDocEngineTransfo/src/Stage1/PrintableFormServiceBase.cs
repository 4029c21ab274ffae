/*
 * Collects a template's printable pages. The subclass supplies a regex, and only meta-info type
 * handles that match it are loaded. LoadMetaInfo refills one instance-level sorted dictionary from
 * MetaInfoProvider on each load. GetPrintablePages calls Prepare and returns a copy of that
 * dictionary that uses the same comparer.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage1
{
	internal abstract class PrintableFormServiceBase : DocEngineServiceBase, IPrintableFormService
	{
		protected abstract Regex PrintablePagePattern { get; }

		private IDictionary<string, string> _xamlMetaInfos = new SortedDictionary<string, string>(new PageNamesComparer());

		private IDictionary<string, string> XamlMetaInfos
		{
			get { return _xamlMetaInfos; }
		}

		protected override void LoadMetaInfo(string templateHandle)
		{
			base.LoadMetaInfo(templateHandle);

			// Clearing first keeps the pages of a template loaded earlier from mixing with this
			// one; Add throws if the comparer treats two handles as equal.
			XamlMetaInfos.Clear();

			foreach (var key in GetRequiredMetaInfoTypeHandles(templateHandle))
			{
				var metaInfo = MetaInfoProvider.GetDocumentMetaInfo(templateHandle, key);
				XamlMetaInfos.Add(new KeyValuePair<string, string>(key, metaInfo));
			}
		}

		protected ICollection<string> GetRequiredMetaInfoTypeHandles(string templateHandle)
		{
			var allMetaInfoTypeHandles = MetaInfoProvider.GetTemplateMetaInfoTypeHandles(templateHandle);

			var result = new List<string>();
			foreach (var handle in allMetaInfoTypeHandles)
			{
				// The regex is not anchored at the start, so a handle that only ends in the
				// pattern is also taken.
				if (PrintablePagePattern.IsMatch(handle))
				{
					result.Add(handle);
				}
			}

			return result;
		}

		public IDictionary<string, string> GetPrintablePages(string templateHandle)
		{
			Prepare(templateHandle);

			// Returns a copy, so a later load for another template leaves a dictionary the caller
			// already holds unchanged.
			return new SortedDictionary<string, string>(XamlMetaInfos, new PageNamesComparer());
		}
	}
}
