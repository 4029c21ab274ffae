using System;

namespace RalleTro.WELTERIX.DocEngine.Transformation
{
    /// <summary>
    /// Clonable so an importer can keep its own copy. GetMetaInfoXml changes PartialImport, and
    /// working on a copy keeps that change away from the caller's options.
    /// </summary>
    public class TextImporterOptions: ICloneable
    {
        /// <summary>
        /// Параметр включает в результат только частичные данные
        /// </summary>
        public bool PartialImport { get; set; }
        
        /// <summary>
        /// Параметр, указывающий, следует ли использовать в случае возможности специальный режим
        /// разбора документа по файлу, полученному путем прямой выгрузки из системы Ц-08у.
        /// Если установлен false, будет использоваться стандартный режим разбора документа.
        /// 
        /// Если установлен true, при отсутствии прямого способа разбора загрузка данных будет
        /// производиться стандартным способом.
        /// </summary>
        public bool UseThroughImportIfPossible { get; set; }

        /// <summary>
        /// Member-wise copy; both fields are bools, so the copy shares nothing with the original.
        /// </summary>
        public object Clone()
        {
            return new TextImporterOptions
                   {
                       PartialImport = PartialImport, UseThroughImportIfPossible = UseThroughImportIfPossible
                   };
        }
    }
}
