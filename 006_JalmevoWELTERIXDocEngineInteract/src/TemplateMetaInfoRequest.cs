namespace Jalmevo.WELTERIX.DocEngine.Interaction
{
    /// <summary> Запрос к сервису шаблонов </summary>
    public class TemplateMetaInfoRequest
    {
        /// <summary> Вид документа, по которому вернуть шаблоны</summary>
        public string Knd { get; set; }

        /// <summary> Версия формата документа, по которому вернуть шаблоны </summary>
        public string Version { get; set; }

        /// <summary> Список кодов метаинформации используемой/необходимой для работы с шаблоном </summary>
        /// <remarks> Если список пуст, то будут возвращены все метаданные находящиеся в шаблоне </remarks>
        public string[] MetaInfoNames { get; set; }
    }
}
