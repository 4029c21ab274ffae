/*
 * Root of a printable document: page preferences plus an ordered, mutable list of pages that
 * callers fill through the Pages getter.
 */
using System.Collections.Generic;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PrintableModel
{
	/// <summary>
	/// Документ, готовый для печати.
	/// </summary>
	public class Document
	{
		/// <summary>
		/// Параметры документа.
		/// </summary>
		public DocumentPreferences Preferences
		{
			get { return _preferences; }
			set { _preferences = value; }
		}

		public IList<Page> Pages
		{
			get { return _pages; }
		}

		/// <summary>
		/// Each Document gets its own fresh A4 portrait preferences, because DefaultPreferences
		/// builds a new instance on every call.
		/// </summary>
		private DocumentPreferences _preferences = DocumentPreferences.DefaultPreferences;
		private readonly IList<Page> _pages = new List<Page>();
	}
}
