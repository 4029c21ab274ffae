using System.Collections.Generic;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.PrintableModel
{
	/// <summary>
	/// Инкапсулирует страницу PDF.
	/// </summary>
	public class Page
	{
		#region Fields

		private readonly IList<IPrintableElement> _elements = new List<IPrintableElement>();
		#endregion
		#region Constructors

		/// <summary>
		/// Создает экземпляр класса Page.
		/// </summary>
		public Page()
		{
			// Pages start with the default orientation. Elements is fixed per page and filled in
			// place.
			Orientation = PageOrientation.Default;
		}
		#endregion

		#region Properties
		/// <summary>
		/// Получает или задает ориентацию страницы: книжная или альбомная.
		/// </summary>
		public PageOrientation Orientation
		{
			get;
			set;
		}

		/// <summary>
		/// Получает список графических элементов, расположенных на странице.
		/// </summary>
		public IList<IPrintableElement> Elements
		{
			get
			{
				return _elements;
			}
		}
		#endregion
	}
}
