namespace RalleTro.WELTERIX.DocEngine.Transformation.PrintableModel
{
	/// <summary>
	/// Предпочтения (или параметры) документа.
	/// </summary>
	public class DocumentPreferences
	{
		#region Параметры по умолчанию

		/// <summary>
		/// Private, so DefaultPreferences is the only way to get an instance.
		/// </summary>
		private DocumentPreferences()
		{
		}

		/// <summary>
		/// Общепринятые параметры по умолчанию.
		/// </summary>
		public static DocumentPreferences DefaultPreferences
		{
			get
			{
				DocumentPreferences result = new DocumentPreferences();

				// These are A4 portrait sizes in millimetres: 210 wide and 297 high.
				result.PageWidth = 210F;
				result.PageHeight = 297F;
				result.PaperSize = PaperSize.A4;
				// Width and height are not swapped automatically when this flag changes. Keep them
				// consistent by hand.
				result.PaperLandscapeOriented = false;

				return result;
			}
		}

		#endregion

		private float _pageWidth;

		/// <summary>
		/// Ширина страницы, в мм.
		/// </summary>
		public float PageWidth
		{
			get { return _pageWidth; }
			set { _pageWidth = value; }
		}

		private float _pageHeight;

		/// <summary>
		/// Высота страницы, в мм.
		/// </summary>
		public float PageHeight
		{
			get { return _pageHeight; }
			set { _pageHeight = value; }
		}

		private PaperSize _paperSize;

		/// <summary>
		/// Формат бумаги (выбирается перечислением PaperSize).
		/// </summary>
		public PaperSize PaperSize
		{
			get { return _paperSize; }
			set { _paperSize = value; }
		}

		private bool _paperLandscapeOriented;

		/// <summary>
		/// True -- альбомная ориентация бумаги, false -- книжная.
		/// </summary>
		public bool PaperLandscapeOriented
		{
			get { return _paperLandscapeOriented; }
			set { _paperLandscapeOriented = value; }
		}
	}
}
