namespace RalleTro.WELTERIX.DocEngine.ExLang
{
    /// <summary>
    /// What one evaluation works on: the factory that compiles the expression, the source
    /// representation and the path that relative data references start from.
    /// </summary>
    public class EvaluatorParams
    {
        public EvaluatorParams(IExpressionFactory expressionFactory, XmlRepresentation source, string baseDataRef)
        {
            ExpressionFactory = expressionFactory;
            Source = source;
            BaseDataRef = baseDataRef;
        }

        public IExpressionFactory ExpressionFactory { get; private set; }

        public XmlRepresentation Source { get; private set; }

        public string BaseDataRef { get; private set; }

        /// <summary>
        /// An empty value reads as "0" (see TransformerBase.ExLangEmptyValuesAsZeros).
        /// </summary>
        public bool EmptyValuesAsZeros { get; set; }
    }
}
