using System.Collections.Generic;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF
{
    /// <summary>
    /// Параметры для экспорта XmlRepresentation объектов, передаваемых независимо, в PDF
    /// </summary>
    public class PdfExportSeparateParameters : PdfExportParametersBase
    {
        /// <summary>
        /// Источник данных экспорта
        /// </summary>
        public IList<PdfExportSource> Source
        { get; set; }

        /// <summary>
        /// Создает список источников для экспорта с учетом ограничений наследников
        /// </summary>
        public override IList<PdfExportSource> BuildSourceList()
        {
            // Returns the Source list itself, so changes to it show through. If Source was never
            // set, the result is null.
            return Source;
        }
    }
}
