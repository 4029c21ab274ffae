namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF
{
    /// <summary>
    /// Источник для экспорта данных
    /// </summary>
    public class PdfExportSource
    {
        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="source">Данные в представлении XmlRepresentation</param>
        /// <param name="exportKey">Ключ для печати данных (шаблон)</param>
        public PdfExportSource(XmlRepresentation source, string exportKey)
        {
            // Neither argument is checked for null. The private setters keep both values fixed
            // after construction. ExportKey selects the template used to print Source.
            Source = source;
            ExportKey = exportKey;
        }

        /// <summary>
        /// Данные в представлении XmlRepresentation
        /// </summary>
        public XmlRepresentation Source
        { get; private set; }

        /// <summary>
        /// Ключ для печати данных (шаблон)
        /// </summary>
        public string ExportKey
        { get; private set; }
    }
}
