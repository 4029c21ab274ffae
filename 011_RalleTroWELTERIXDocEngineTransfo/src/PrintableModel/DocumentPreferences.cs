namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.PrintableModel
{
	/// <summary>
	/// Инкапсулирует общую конфигурацию создаваемого документа PDF.
	/// </summary>
	public class DocumentPreferences
	{
		/// <summary>
		/// Private, so instances come only from DefaultPreferences.
		/// </summary>
		private DocumentPreferences()
		{
		}

		/// <summary>
		/// Получает или задает ширину страниц документа.
		/// </summary>
		public float PageWidth
		{
			get
			{
				return _pageWidth;
			}
			set
			{
				_pageWidth = value;
			}
		}
		/// <summary>
		/// Получает или задает высоту страниц документа.
		/// </summary>
		public float PageHeight
		{
			get
			{
				return _pageHeight;
			}
			set
			{
				_pageHeight = value;
			}
		}

		/// <summary>
		/// Получает или задает размер бумаги документа.
		/// </summary>
		public PaperSize PaperSize
		{
			get
			{
				return _paperSize;
			}
			set
			{
				_paperSize = value;
			}
		}

		/// <summary>
		/// Получает или задает ориентацию бумаги документа: книжная (false) или альбомная (true).
		/// </summary>
		public bool PaperLandscapeOriented
		{
			get
			{
				return _paperLandscapeOriented;
			}
			set
			{
				_paperLandscapeOriented = value;
			}
		}


		#region Properties

		/// <summary>
		/// Настройки страницы по умолчанию.
		/// </summary>
		public static DocumentPreferences DefaultPreferences
		{
			get
			{
				// A fresh instance is built on each read, so callers may modify it. 210 by 297 is
				// A4 portrait in millimetres. Size, orientation and dimensions are separate
				// setters, and changing one does not update the others.
				return new DocumentPreferences
				{
					PageWidth = 210,
					PageHeight = 297,
					PaperSize = PaperSize.A4,
					PaperLandscapeOriented = false
				};
			}
		}

		#endregion
		#region Fields
		private float _pageWidth;
		private float _pageHeight;
		private PaperSize _paperSize;
		private bool _paperLandscapeOriented;

		#endregion
	}
}
