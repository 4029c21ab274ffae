namespace RalleTro.WELTERIX.DocEngine
{
    /// <summary>
    /// Поставщик реквизитов с учетом абонента представляемого.
    /// </summary>
    public interface IRepresentativeRequisiteProviderEx : IRequisiteProviderEx
    {
        /// <summary>
        /// Получить значение реквизита, с учетом представляемого.
        /// </summary>
        /// <param name="requisiteDataRef">Ссылка на данные реквизита.</param>
        /// <param name="source">Источник данных выражения.</param>
        /// <param name="useRepresentedAbonentRequisites">Учитывать реквизиты представляемого?</param>
        string GetRequisite(string requisiteDataRef, IRepresentationReadOnly source, bool useRepresentedAbonentRequisites);

        /// <summary>
        /// Возвращающет значение показывающее, содержит ли источник <paramref name="source"/> реквизит <paramref name="requisiteDataRef"/>.
        /// </summary>
        /// <param name="requisiteDataRef">Ссылка на данные реквизита.</param>
        /// <param name="source">Источник данных выражения.</param>
        /// <param name="useRepresentedAbonentRequisites">Учитывать реквизиты представляемого?</param>
        bool HasPath(string requisiteDataRef, IRepresentationReadOnly source, bool useRepresentedAbonentRequisites);
    }
}
