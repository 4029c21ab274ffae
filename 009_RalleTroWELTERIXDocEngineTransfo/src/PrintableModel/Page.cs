/*
 * One page: an orientation set to Default in the constructor, and the ordered element list that
 * callers populate.
 */
using System.Collections.Generic;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PrintableModel
{
	/// <summary>
	/// Страница
	/// </summary>
	public class Page
	{
		private readonly IList<PrintableElement> _elements = new List<PrintableElement>();

		public Page()
		{
			Orientation = PageOrientation.Default;
		}

		public PageOrientation Orientation { get; set; }

		public IList<PrintableElement> Elements
		{
			get { return _elements; }
		}
	}
}
