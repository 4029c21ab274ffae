/*
 * Caches converted template pages in one static dictionary keyed by template handle, so every
 * instance shares it. A lookup returns the stored pages only when the caller's key has the same
 * handle and the same page names and hashes in the same order. UpdateCache stores or replaces the
 * entry for a handle, and Reset empties the cache for every instance.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage1
{
	internal class PermanentPrintableFormCache : IPrintableFormCache
	{
		public static void Reset()
		{
			Cache.Clear();
		}

		/// <summary>
		/// Pages are compared position by position: names ignore case, and hashes must be equal.
		/// Example: the stored pages are PrintablePage_1 and PrintablePage_2; if page 2's hash
		/// differs, or a third page appears, the result is false.
		/// </summary>
		private bool IsMatch(PrintableTemplateKey key1, PrintableTemplateKey key2)
		{
			if (!key1.TemplateHandle.Equals(key2.TemplateHandle))
			{
				return false;
			}

			if (key1.PageKeys.Length != key2.PageKeys.Length)
			{
				return false;
			}

			for (var i = 0; i < key1.PageKeys.Length; i++)
			{
				var pageKey1 = key1.PageKeys[i];
				var pageKey2 = key2.PageKeys[i];
				if (!string.Equals(pageKey1.Name, pageKey2.Name, System.StringComparison.OrdinalIgnoreCase))
				{
					return false;
				}

				if (pageKey1.HashCode != pageKey2.HashCode)
				{
					return false;
				}
			}

			return true;
		}

		public IList<PrintableWpfPage> GetIfNotChanged(PrintableTemplateKey key)
		{
			Item item;
			// A handle that is cached but whose pages differ gives null, the same as a handle
			// never cached, so callers rebuild in both cases.
			if (Cache.TryGetValue(key.TemplateHandle, out item) && IsMatch(key, item.TemplateKey))
			{
				return item.TemplatePages;
			}

			return null;
		}

		public void UpdateCache(PrintableTemplateKey key, IList<PrintableWpfPage> templatePages)
		{
			Cache.AddOrUpdate(
				key.TemplateHandle,
				_ => new Item { TemplateKey = key, TemplatePages = templatePages },
				(k, item) =>
				{
					// An existing entry is changed in place rather than replaced with a new Item.
					item.TemplateKey = key;
					item.TemplatePages = templatePages;
					return item;
				});
		}

		private class Item
		{
			public IList<PrintableWpfPage> TemplatePages;

			public PrintableTemplateKey TemplateKey;
		}

		private static readonly ConcurrentDictionary<string, Item> Cache =
			new ConcurrentDictionary<string, Item>();
	}
}
