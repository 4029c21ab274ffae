namespace RalleTro.WELTERIX.DocEngine.Transformation.PrintableModel
{
	/// <summary>
	/// Ориентация страницы.
	/// В соответствии с типизатором PDFLib orientation, см. http://www.pdflib.com/fileadmin/pdflib/pdf/manuals/PDFlib-7.0.2-API-reference.pdf, с. 400 ( plain text: http://www.pdflib.com/fileadmin/pdflib/pdf/manuals/PDFlib-7.0.2-API-reference.txt - строка 6899)
	/// </summary>
	public enum PageOrientation
	{
		/// <summary>
		/// The numeric values are fixed on purpose. Do not reorder them or let them be renumbered.
		/// </summary>
		Default = 0,
		Landscape = 2,
		Portrait = 1
	}
}
