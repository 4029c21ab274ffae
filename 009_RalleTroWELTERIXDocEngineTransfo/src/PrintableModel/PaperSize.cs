namespace RalleTro.WELTERIX.DocEngine.Transformation.PrintableModel
{
	/// <summary>
	/// Типы бумаги.
	/// В соответствии с типизатором PDFLib paperformat, см. http://www.pdflib.com/fileadmin/pdflib/pdf/manuals/PDFlib-7.0.2-API-reference.pdf, с. 396 ( plain text: http://www.pdflib.com/fileadmin/pdflib/pdf/manuals/PDFlib-7.0.2-API-reference.txt - строка 6842)
	/// </summary>
	public enum PaperSize
	{
		/// <summary>
		/// http://en.wikipedia.org/wiki/Paper_size#A_series
		/// </summary>
		A4
	}
}
