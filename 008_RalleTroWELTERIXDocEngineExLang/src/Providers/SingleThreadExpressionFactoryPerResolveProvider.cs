namespace RalleTro.WELTERIX.DocEngine.ExLang.Providers
{
    /// <summary>
    /// Уникальный экземпляр для каждого вичисления
    /// </summary>
    public class SingleThreadExpressionFactoryPerResolveProvider : IExpressionFactoryProvider
    {
        public IExpressionFactory GetExpressionFactory()
        {
            return new SingleThreadExpressionFactory();
        }
    }
}
