namespace Jalmevo.WELTERIX.DocEngine.Interaction
{
    using System.Collections.Generic;

    /// <summary> Ответ на запрос о метаинформации </summary>
    public class TemplateMetaInfoResponse
    {
        /// <summary> Максимальный номер строки для загрузки из xlsx-файла. Определяет размер листа в формате xlsx </summary>
        public int MaxImportRowNumber { get; set; }

        /// <summary> Реквизиты документа </summary>
        public Dictionary<string, string> MetaInfo { get; set; }
    }
}
