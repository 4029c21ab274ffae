using System;
using System.Collections.Generic;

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
        /// Nodes imported after the template's content: the value at SourcePath goes to TargetPath.
        /// </summary>
        public List<AdditionalImportNode> AdditionalImportNodes { get; set; }

        /// <summary>
        /// Member-wise copy; the list of additional nodes is copied, not shared.
        /// </summary>
        public object Clone()
        {
            return new TextImporterOptions
                   {
                       PartialImport = PartialImport, UseThroughImportIfPossible = UseThroughImportIfPossible,
                       AdditionalImportNodes = AdditionalImportNodes == null ? null : new List<AdditionalImportNode>(AdditionalImportNodes)
                   };
        }
    }

    /// <summary>
    /// A source node to import besides those of the template.
    /// </summary>
    public class AdditionalImportNode
    {
        public string SourcePath { get; set; }

        public string TargetPath { get; set; }
    }
}
