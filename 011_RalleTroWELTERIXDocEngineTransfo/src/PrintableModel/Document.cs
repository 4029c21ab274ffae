using System.Collections.Generic;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.PrintableModel
{
	/// <summary>
	/// Инкапсулирует документ PDF.
	/// </summary>
	public class Document
	{
		/// <summary>
		/// Получает или задает настройки документа.
		/// </summary>
		public DocumentPreferences Preferences
		{
			get
			{
				return _preferences;
			}
			set
			{
				_preferences = value;
			}
		}

		/// <summary>
		/// Список страниц документа.
		/// </summary>
		public IList<Page> Pages
		{
			get
			{
				return _pages;
			}
		}
	
		#region Fields
		/// <summary>
		/// DefaultPreferences builds a new object on every read, so changing one document's
		/// preferences never affects another document.
		/// </summary>
		private DocumentPreferences _preferences = DocumentPreferences.DefaultPreferences;

		private readonly IList<Page> _pages = new List<Page>();

		#endregion
	}
}
