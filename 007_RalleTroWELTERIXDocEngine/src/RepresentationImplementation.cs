namespace RalleTro.WELTERIX.DocEngine
{
    /// <summary>
    /// Реализация представления.
    /// </summary>
    public enum RepresentationImplementation
    {
        /// <summary>
        /// Старая XmlDocument реализация. Жрет больше памяти.
        /// </summary>
        XmlDocument = -1,

        /// <summary>
        /// Реализация на XDocument, обычному разработчику ничего не говорит.
        /// </summary>
        XDocument = 0,

        /// <summary>
        /// Новая объектная реализация.
        /// </summary>
        ObjectTree = 1
    }
}
