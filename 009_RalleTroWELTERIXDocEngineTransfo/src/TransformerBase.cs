namespace RalleTro.WELTERIX.DocEngine.Transformation
{
    /// <summary>
    /// Common base for importers and exporters. ExLangEmptyValuesAsZeros is only stored here; the
    /// shown code never reads it, so a subclass must pass it on to the transformation context.
    /// </summary>
    public abstract class TransformerBase: DocEngineServiceBase
    {
        /// <summary>
        /// Параметр управляет поведением правил, вычисляющих коллекцию данных по ExLang-выражению.
        /// В случае, когда установлен false, преобразуются только те элементы коллекции, значение которых отлично
        /// от пустого. Если значение параметра установлено в true, то для пустых значений используется
        /// значение "0". Данный параметр используется только в рамках процесса трансформации, для ExLang-выражений,
        /// заданных в шаблоне.
        ///
        /// Если для данного типа шаблона документа не предусмотрен учет пустых значений, параметр игнорируется.
        /// </summary>
        public bool ExLangEmptyValuesAsZeros { get; set; }
    }
}
