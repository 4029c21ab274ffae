namespace RalleTro.WELTERIX.DocEngine.Settings
{
    /// <summary>
    /// Whether dynamic template updates are allowed; the two template-based modes differ only in
    /// how strictly the template property is applied.
    /// </summary>
    public enum UseDynamicUpdateMode
    {
        /// <summary>
        /// Разрешено (вне зависимости от формата печатной формы)
        /// </summary>
        Enabled,

        /// <summary>
        /// Запрещено (вне зависимости от формата печатной формы)
        /// </summary>
        Disabled,

        /// <summary>
        /// Установка запрета на динамическое обновление зависит от свойства шаблона (жесткий режим)
        /// </summary>
        StrongBasedOnTemplateProperty,

        /// <summary>
        /// Установка запрета на динамическое обновление зависит от свойства шаблона (мягкий режим)
        /// </summary>
        WeakBasedOnTemplateProperty
    }
}
