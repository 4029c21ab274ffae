namespace RalleTro.WELTERIX.DocEngine
{
    /// <summary>
    /// Поставщик реквизитов.
    /// </summary>
    public interface IRequisiteProviderEx
    {
        /// <summary>
        /// Получить значение реквизита.
        /// </summary>
        /// <param name="requisiteDataRef">Ссылка на данные реквизита.</param>
        /// <param name="source">Источник данных выражения.</param>
        string GetRequisite(string requisiteDataRef, IRepresentationReadOnly source);

        /// <summary>
        /// Возвращающет значение показывающее, содержит ли источник <paramref name="source"/> реквизит <paramref name="requisiteDataRef"/>.
        /// </summary>
        /// <param name="requisiteDataRef">Ссылка на данные реквизита.</param>
        /// <param name="source">Источник данных выражения.</param>
        bool HasPath(string requisiteDataRef, IRepresentationReadOnly source);
    }
}
